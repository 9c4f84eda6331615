using UnityEngine;

/// <summary>
/// Empty PropertyAttribute that marks SortingLayer's layer name field.
/// </summary>
internal class SortingLayerAttribute : PropertyAttribute {
}
