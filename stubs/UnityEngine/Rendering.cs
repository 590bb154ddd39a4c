// Stand-in for the Unity engine's renderers, camera, animator and audio: plain holders of the
// values the scripts set (nothing is drawn), a camera that maps the screen onto the top-down map,
// and AudioSource.isPlaying that stays true while a played clip's length has not run out.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder image.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        public Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count)
        {
            positionCount = count;
            Array.Resize(ref positions, count);
        }
        public void SetPosition(int index, Vector3 p) { positions[index] = p; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    /// <summary>Looks straight down on the map: screen pixels map onto x/z around the camera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                Camera[] all = (Camera[])FindObjectsOfType(typeof(Camera));
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y - p.z, c.z + (p.y - Screen.height / 2f) * unit);
        }
    }

    /// <summary>A blank placeholder clip that only has a length.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        float until = -1;
        public AudioClip lastPlayed;

        public bool isPlaying { get { return Time.time < until; } }

        public void Play()
        {
            lastPlayed = clip;
            until = clip == null ? -1 : loop ? float.MaxValue : Time.time + clip.length;
        }

        public void PlayOneShot(AudioClip c)
        {
            if (c == null) return;
            lastPlayed = c;
            until = Math.Max(until, Time.time + c.length);
        }

        public void Stop() { until = -1; }
    }
}
