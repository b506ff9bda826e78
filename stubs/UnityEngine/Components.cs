// Stand-in for Unity's AudioSource, TextMesh, Renderer, Material and Camera: only the members the
// game's scripts call. AudioSource prints a line naming its object instead of playing sound.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Console.WriteLine("sound: " + name + " plays"); }
        public void Stop() { isPlaying = false; Console.WriteLine("sound: " + name + " stops"); }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        /// <summary>Stand-in only: the last offset set.</summary>
        public Vector2 textureOffset;
        public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffset = offset; }
    }

    /// <summary>Orthographic, one world unit a pixel, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        public float far = 1000;

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + point.x - Screen.width / 2f, c.y + point.y - Screen.height / 2f, c.z + point.z);
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 p = ScreenToWorldPoint(point);
            return new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
        }
    }
}
