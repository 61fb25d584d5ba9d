// Stand-in for the engine, not the engine: sprites, text meshes, sound and gizmos. There is no screen
// or speaker; a sound played and a gizmo line drawn are each written as one line on standard output.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Bounds bounds;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>
    /// A blank placeholder: a name and no sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool loop;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        public void Play()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "play {0} volume {1:F2} pitch {2:F2}", clip.name, volume, pitch));
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("gizmo line " + color + " " + from + " " + to);
        }
    }
}
