// Stand-in for Unity's assets and the components that show or play them: blank placeholder
// sprites, blank audio clips that last a set length, renderers, the camera and the animator.
// Nothing is drawn or heard; playing a clip prints its name. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class CanvasRenderer : Component
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;

        // The scene's camera.
        public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string _name, bool _val) { bools[_name] = _val; }
        public bool GetBool(string _name) { return bools.TryGetValue(_name, out bool v) && v; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1;
        private bool playing;
        private float startTime;

        // True from Play until the clip's length has passed in game time, unless looping.
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startTime = Time.time;
            Console.WriteLine("play " + clip.name);
        }

        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public static class Resources
    {
        // The art is not in the repository: a blank placeholder named after the path's last part.
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path.Substring(path.LastIndexOf('/') + 1) };
        }

        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }
    }
}
