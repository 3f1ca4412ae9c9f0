// Small helpers the scene builders use to make objects the way a scene file holds them.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class Build
    {
        /// <summary>
        /// Creates the object at the root when no parent is given. Otherwise it attaches it with
        /// SetParent(parent, false), which keeps its local values instead of its world placement.
        /// The active flag is set last.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Always creates an active object and places it in the parent's space. The yaw turns it
        /// about the vertical axis, so 180 makes it face back along -z.
        /// </summary>
        public static GameObject Obj(string name, Transform parent, Vector3 position, float yaw = 0)
        {
            var go = Obj(name, parent);
            go.transform.localPosition = position;
            go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
            return go;
        }

        public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

        public static Text Label(string name, Transform parent, bool active = true) => Obj(name, parent, active).Add<Text>();
        public static Button Btn(string name, Transform parent) => Obj(name, parent).Add<Button>();
        public static Image Img(string name, Transform parent, bool active = true) => Obj(name, parent, active).Add<Image>();

        /// <summary>Art is not part of this build: a blank placeholder.</summary>
        public static Sprite Blank(string name) => new Sprite { name = name };

        /// <summary>
        /// Builds a two-key curve. For example, Curve(0, 30, 18, 45) starts at 30 at time 0 and
        /// ends at 45 at time 18.
        /// </summary>
        public static AnimationCurve Curve(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));

        /// <summary>
        /// Each call adds a new root DataContainer. It holds the player data loaded from
        /// Data/PlayerData and a new, empty SaveDataContainer.
        /// </summary>
        public static DataContainer Data()
        {
            var data = Obj("DataContainer").Add<DataContainer>();
            data.playerData = Resources.Load<PlayerData>("Data/PlayerData");
            data.SaveData = new SaveDataContainer();
            return data;
        }
    }
}
