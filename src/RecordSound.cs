/*
 * Turns recorded bytes into a mono Unity AudioClip at Frequency. Each byte pair becomes a signed
 * 16-bit sample scaled into -1..1, so -32768 gives -1.0.
 */
using System;
using UnityEngine;

/// <summary>
/// Recorded voice: 16-bit little-endian mono samples at 8000 Hz.
/// </summary>
public static class RecordSound
{
    public const int Frequency = 8000;

    public static AudioClip byte2AudioClip(byte[] date)
    {
        if (date == null || date.Length < 2)
        {
            return null;
        }
        // A trailing odd byte is dropped, so 5 bytes give 2 samples.
        int len = date.Length / 2;
        float[] samples = new float[len];
        for (int i = 0; i < len; i++)
        {
            samples[i] = BitConverter.ToInt16(date, i * 2) / 32768f;
        }
        AudioClip clip = AudioClip.Create("record", len, 1, Frequency, false);
        clip.SetData(samples, 0);
        return clip;
    }
}
