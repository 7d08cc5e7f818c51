// Stand-in for the Unity engine: sprites, textures, animator, audio source and colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Texture
    {
        byte[] data = new byte[0];

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }

        /// <summary>
        /// Gives back the bytes last passed to LoadImage, or none, rather than encoding the
        /// texture's pixels to PNG as Unity does.
        /// </summary>
        public byte[] EncodeToPNG() { return data; }

        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            return true;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        float playingUntil = -1;

        public bool mute;
        public bool isPlaying { get { return Engine.time < playingUntil; } }

        public void Play() { playingUntil = Engine.time + 0.2f; }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
    }
}
