// Stand-in for the Unity engine: the built-in components, the UI and the scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Vue orthographique de 10 unités de haut en 16:9, centrée sur la caméra
    public class Camera : Behaviour
    {
        const float height = 10f, width = height * 16f / 9f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 point)
        {
            Vector3 offset = point - transform.position;
            return new Vector3(offset.x / width + 0.5f, offset.y / height + 0.5f, offset.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            return transform.position + new Vector3((point.x - 0.5f) * width, (point.y - 0.5f) * height, point.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    // Boîte centrée sur son objet
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Transform transform { get; internal set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float value) => alpha = value;

        public float GetAlpha() => alpha;
    }

    namespace UI
    {
        public class Text : Behaviour
        {
            public string text = "";
        }

        public class Slider : Behaviour
        {
            public float maxValue = 1;
            /// <summary>
            /// Unity's Slider clamps value to its range; this plain field does not.
            /// </summary>
            public float value;
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            // Table des constructeurs de scènes, remplie par l'hôte
            public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

            public static void LoadScene(string name)
            {
                // Unlike Unity, which finishes a scene load in the next frame, this stub destroys
                // every object and runs the builder at once, inside the call.
                foreach (GameObject gameObject in GameObject.scene.ToArray())
                {
                    Object.Destroy(gameObject);
                }
                scenes[name]();
            }
        }
    }
}
