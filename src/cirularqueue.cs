//循环队列,用于TCP通信
public class cirularqueue
{
    public byte[] Data;//存储享元
    public int front; //允许读取的位置头
    public int rear;//允许读入的位置尾

    public int MaxSize;
    /// <summary>
    /// One slot always stays empty to tell full from empty, so the queue holds at most size - 1
    /// bytes; size must be at least 2.
    /// </summary>
    public cirularqueue(int size)
    {
        MaxSize = size; //设置最大值
        Data = new byte[MaxSize];//分配存储空间
        front = 0;
        rear = 0;
    }
    /// <summary>
    ///  检查是否是否已满
    /// </summary>
    /// <returns></returns>
    public bool IsFull()
    {
        if ((rear + 1) % MaxSize == front)
            return true;
        return false;
    }
    /// <summary>
    /// 检查是否是否已空
    /// </summary>
    /// <returns></returns>
    public bool IsEmpty()
    {
        if (rear == front)
            return true;
        return false;
    }
    /// <summary>
    /// 队列中剩余空间
    /// </summary>
    /// <returns></returns>
    public int GetFreeDateNum()
    {
        // Every count here takes in the one slot that is kept empty, so a full queue has 1.
        if(IsFull()) return 1;
        if(IsEmpty()) return MaxSize;
        if (rear > front) return MaxSize - (rear - front);
        return front - rear;
    }
    /// <summary>
    /// 队列中已使用空间
    /// </summary>
    /// <returns></returns>
    public int GetUseDateNum()
    {
        // With MaxSize 8, front 2 and rear 5 give 5 free and 3 used. Front 6 and rear 2 give 4
        // free and 4 used, at positions 6, 7, 0 and 1.
        return MaxSize - GetFreeDateNum();
    }
    /// <summary>
    /// 数据入队
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    bool Enque(byte x)
    {
        if (IsFull())
            return false;
        Data[rear] = x;
        rear = (rear + 1) % MaxSize;
        return true;
    }
    /// <summary>
    /// 数据出队
    /// </summary>
    /// <returns></returns>
    byte Getque()
    {
        // There is no empty check here, so callers test IsEmpty first.
        byte ret = Data[front];
        front = (front + 1) % MaxSize;
        return ret;
    }
    /// <summary>
    /// 缓冲数据到队列,从rdate[offset]开始，size大小
    /// </summary>
    /// <param name="rdate"></param>
    /// <param name="size"></param>
    public int Add2Queue(byte[] rdate,int offset, int size)
    {
        int num = 0;
        for (int i = 0; i < size; i++)
        {
            // Stops at the first byte that does not fit and returns how many went in; the rest is
            // left to the caller.
            if (!Enque(rdate[i + offset])) break;
            num++;
        }
        return num;
    }
    /// <summary>
    /// 取出队列中数据
    /// </summary>
    /// <param name="rdate">拷贝到rdate中</param>
    /// <param name="leng"></param>
    /// <returns></returns>
    public bool GetQueueDate(byte[] rdate, int leng)
    {
        // All or nothing: returns false without reading unless at least leng bytes are queued.
        if (GetUseDateNum() < leng)
            return false;
        for (int i = 0; i < leng; i++)
        {
            if(!IsEmpty())
            rdate[i] = Getque();          
        }
        return true;
    }
    /// <summary>
    ///中的某个位置拷贝出数据,将不被移除
    /// </summary>
    /// <returns></returns>
    byte PreGetque(int index)
    {
        return Data[index % MaxSize];
    }
    /// <summary>
    /// 队列中预拷贝数据出来
    /// </summary>
    /// <param name="rdate">拷贝到rdate中</param>
    /// <param name="leng"></param>
    /// <returns></returns>
    public bool PreGetQueueDate(byte[] rdate, int leng)
    {
        if (GetUseDateNum() < leng)
            return false;
        for (int i = 0; i < leng; i++)
        {
            if (!IsEmpty())
                rdate[i] = PreGetque(front + i);
        }
        return true;
    }
}
