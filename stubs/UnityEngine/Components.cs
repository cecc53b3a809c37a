// Stand-in for the other Unity components and assets the scripts touch: sound, materials and
// renderers, sprites, animation, canvas, navigation, and the UI types of UnityEngine.UI. Nothing is
// drawn or heard: a played sound and a set text are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play()
        {
            // isPlaying stays true after this call, whereas Unity clears it when the clip ends.
            isPlaying = true;
            Console.WriteLine("Sound: " + name + (clip == null ? "" : " (" + clip.name + ")"));
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public bool enabled = true;
        /// <summary>
        /// Unlike Unity, whose material getter gives the renderer its own copy, this reads and
        /// writes the shared material.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> values = new Dictionary<string, object>();
        public string state;
        public void SetInteger(string name, int value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetBool(string name, bool value) { values[name] = value; }
        public void Play(string stateName) { state = stateName; }
    }

    public class Animation : Behaviour { }
    public class Canvas : Behaviour { }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasPath, stopped;

        public bool isOnNavMesh { get { return true; } }
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        // Called by the host once a frame.
        internal void Tick()
        {
            // Unlike Unity's agent, which follows a navmesh path, this moves in a straight line at
            // constant speed.
            if (!hasPath || stopped) return;
            Vector3 to = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position += to.magnitude <= step ? to : to.normalized * step;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        string _text = "";
        public Color color = Color.white;
        public string text
        {
            get { return _text; }
            set { _text = value; Console.WriteLine(name + ": " + value); }
        }
    }

    public class GridLayoutGroup : Behaviour { }
}
