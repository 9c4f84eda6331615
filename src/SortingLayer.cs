using UnityEngine;

/// <summary>
/// Add this component to game object and get more sorting options
/// </summary>
[RequireComponent(typeof(Renderer)), ExecuteInEditMode]
public class SortingLayer : MonoBehaviour {
    [SortingLayerAttribute, SerializeField]
    private string layerName = "Default";
    [SerializeField]
    private int orderInLayer;

    private Renderer _renderer;

    /// <summary>
    /// Layer name to be set
    /// </summary>
    public string LayerName {
        get { return layerName; }
        // Applies the value to every Renderer on the object, not just the first one.
        set {
            layerName = value;

            var renderers = GetComponents<Renderer>();
            foreach (var rend in renderers) {
                rend.sortingLayerName = layerName;
            }
        }
    }

    /// <summary>
    /// Sorting order in Sorting layer
    /// </summary>
    public int OrderInLayer {
        get { return orderInLayer; }
        set {
            orderInLayer = value;

            var renderers = GetComponents<Renderer>();
            foreach (var rend in renderers) {
                rend.sortingOrder = orderInLayer;
            }
        }
    }


    /// <summary>
    /// Reapplies the serialized values through the setters so renderers match them before Start
    /// runs.
    /// </summary>
    void Awake()
    {
        //Ensure that the two properties *really* apply to renderers,
        //even if Awake() is called before Start() (e.g. like in editor mode)
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    /// <summary>
    /// Runs in the editor when inspector values change, so edits show at once.
    /// </summary>
    void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }
}
