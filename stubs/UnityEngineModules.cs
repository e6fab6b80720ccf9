// Stand-in for Unity's scene, UI and navigation modules: the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The screens that the start composes, under the names that the game loads.
        public static Dictionary<string, Action> scenes = new();
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            Engine.objects.ToList().ForEach(Object.Destroy);
            active.name = sceneName;
            scenes[sceneName]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public RectTransform rectTransform { get; } = new();
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped;
        public Vector3 destination;
        public float remainingDistance => (destination - transform.position).magnitude;
        public void Stop() => isStopped = true;

        internal void Walk(float deltaTime)
        {
            if (!isStopped && remainingDistance > stoppingDistance)
                transform.position += (destination - transform.position) * Math.Min(1, speed * deltaTime / remainingDistance);
        }
    }
}
