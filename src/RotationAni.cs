/*
 * Spins the object about its local z axis by 0.5 degrees every Speed-th physics step, starting
 * from its first observed rotation.
 */
using UnityEngine;

/// <summary>
/// 旋转动画
/// </summary>
public class RotationAni : MonoBehaviour
{
	/// <summary>
	/// 速度
	/// </summary>
	[SerializeField]
	private int Speed = 2;

	Transform tranf;
	Quaternion Quate;
	Vector3 vec = new Vector3(0, 0, 0.5f);

	int Init = 0;
	int Count = 0;

	void FixedUpdate()
	{
		// Speed must be nonzero; with Speed 2, rotation advances on every other FixedUpdate.
		if (Count % Speed == 0)
		{
			if (tranf == null) tranf = transform;
			if (Init == 0)
			{
				Init = 1;
				Quate = tranf.localRotation;
			}
			Quate.eulerAngles = Quate.eulerAngles + vec;
			tranf.localRotation = Quate;
			if (Count >= 100000000)
			{
				Count = 0;
			} 
		} 
		Count++;
	}
}
