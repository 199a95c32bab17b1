// Stand-in for the Unity engine (not Unity's code): UI controls, TextMeshPro's text and tilemaps. No art:
// a Tile is a blank placeholder.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    // The value is kept within minValue..maxValue whenever any of them is set.
    public class Slider : MonoBehaviour
    {
        float min, max = 1, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>
        /// Math.Clamp throws if min exceeds max, so a minValue above maxValue throws here, whereas
        /// Unity's slider clamps without error.
        /// </summary>
        public float value { get => current; set => current = System.Math.Clamp(value, min, max); }

        public override string ToString() => $"Slider {value}/{maxValue}";
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f) };

        public override string ToString() => $"Button normal {colors.normalColor} highlighted {colors.highlightedColor}";
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";

        public override string ToString() => $"Text \"{text}\"";
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tile : Object { }

    // Cells of size 1.
    public class Tilemap : Behaviour
    {
        readonly Dictionary<Vector3Int, Tile> tiles = new Dictionary<Vector3Int, Tile>();

        /// <summary>
        /// Ignores the tilemap's transform and counts cells from the world origin, whereas Unity
        /// converts through the grid's position and cell size.
        /// </summary>
        public Vector3Int WorldToCell(Vector3 position) =>
            new Vector3Int((int)System.MathF.Floor(position.x), (int)System.MathF.Floor(position.y), (int)System.MathF.Floor(position.z));

        public bool HasTile(Vector3Int position) => tiles.ContainsKey(position);
        public void SetTile(Vector3Int position, Tile tile) => tiles[position] = tile;
        public Tile GetTile(Vector3Int position) => tiles.GetValueOrDefault(position);

        public override string ToString() => $"Tilemap {tiles.Count} tiles";
    }
}
