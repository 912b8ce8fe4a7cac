// Stand-in for the Unity engine: camera, renderers, sound, GUI labels and attributes. Nothing is drawn or
// played; each part keeps what is set so that it can be read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public Color backgroundColor;
        /// <summary>
        /// A disabled camera still counts here; Unity's Camera.main gives the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null);

        /// <summary>
        /// Both conversions treat the camera as orthographic and unturned, whatever its rotation,
        /// while Unity uses the camera's full transform and projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) {
            float k = Screen.height / (2 * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            float k = Screen.height / (2 * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / k + c.x, (p.y - Screen.height / 2f) / k + c.y, p.z + c.z);
        }
    }

    // Marks a root whose children are UI, drawn over the world.
    public class Canvas : Behaviour { }

    public class Sprite : Object {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour {
        public Color color = Color.white;
    }

    public class LineRenderer : Behaviour {
        public Vector3[] positions = new Vector3[2];
        public Color startColor, endColor;
        public void SetPosition(int index, Vector3 position) {
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TrailRenderer : Behaviour {
        public float startWidth;
    }

    public class AudioClip : Object {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour {
        // The names of the clips played, for the host to show.
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        float start = float.NegativeInfinity;
        public bool isPlaying => loop ? start > float.NegativeInfinity : Time.unscaledTime < start + clip.length;
        public void Play() { start = Time.unscaledTime; played.Add(clip.name); }
    }

    public static class GUI {
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState {
        public Color textColor;
    }

    public class GUIStyle {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }
}
