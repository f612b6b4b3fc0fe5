/*
 * Stand-in for Unity's engine (not Unity's code): assets, audio, UI, events, the event system and
 * scene loading. Sprites and audio clips are blank placeholders with a name; a sound is printed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public Color color = Color.black;
        public string text;
    }

    /// <summary>A click (Host.Click) does nothing while the Button is disabled or its object inactive.</summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList()) call();
        }

        /// <summary>A copy whose listeners on objects of a cloned hierarchy point at the clone's objects.</summary>
        internal UnityEvent Clone(Dictionary<Object, Object> map)
        {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in listeners)
                copy.listeners.Add(call.Target is Object target && map.TryGetValue(target, out Object mapped) ? (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), mapped, call.Method) : call);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
    }

    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>The object whose button was clicked last.</summary>
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Rebuilds the scene registered under the index at the end of the frame; static fields survive.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.sceneToLoad = sceneBuildIndex;
        }
    }
}
