/*
 * Adds nothing to DataProperty; it only gives hitPoints a separate type.
 */
using UnityEngine;
using System;

[Serializable]
public class IntDataProperty : DataProperty
{
}
