/*
 * Carries either a duration or a speed for a transition, plus an optional coroutine. Speed stays
 * null when built with a duration, and Time stays zero when built with a speed, which is how the
 * two modes are told apart.
 */
using System;
using UnityEngine;

public class TransitionConfig
{
    public TransitionConfig(TimeSpan time, Coroutine currentCoroutine = null)
    {
        CurrentTransition = currentCoroutine;
        Time = time;
    }

    public TransitionConfig(float speed, Coroutine currentCoroutine = null)
    {
        CurrentTransition = currentCoroutine;
        Speed = speed;
    }

    public float? Speed { get; private set; }

    public TimeSpan Time { get; private set; }

    public Coroutine CurrentTransition { get; private set; }
}
