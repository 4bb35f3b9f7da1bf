/*
 * Overwrites each burst of a given particle system with an instant burst whose count comes from
 * data at that index.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN;
using System;
public class SetEffectData : MonoBehaviour
{
    public List<Int16> data = new List<Int16>();
    void Awake()
    {
    }

    public void SetEffect(ParticleSystem go)
    {
        for (int i = 0; i < go.emission.burstCount; i++)
        {
            go.emission.SetBurst(i, new ParticleSystem.Burst(0.00f, data[i], data[i]));
        }
    }
}
