/*
 * Holds cloud rendering settings as public floats with defaults; Serializable lets Unity save and
 * edit them when used as a field.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudParameters
{
    public float Tone = 1.5f;
    public float Shading = 0.5f;
    public float Density = 1f;
    public float Sharpness = 1f;
    public float Speed1 = 0.5f;
    public float Speed2 = 1f;
    public float Scale1 = 3f;
    public float Scale2 = 7f;
}
