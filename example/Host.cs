// The host's typed commands: show the screen, press a button, drag, release, wait.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        /// <summary>
        /// Splits the line on spaces and drops empty runs, so a blank line returns "". Too few
        /// words raise IndexOutOfRange, which gives "missing argument for drag" for "drag 5". A bad
        /// number raises FormatException, which gives the "not a number" reply.
        /// </summary>
        public static string Command(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            try
            {
                switch (words[0])
                {
                    case "show": return Show();
                    // The rest of the words are joined with single spaces, so a name containing
                    // spaces still matches.
                    case "click": return Click(string.Join(" ", words.Skip(1)));
                    case "drag": return Drag(Number(words[1]), Number(words[2]));
                    case "release": return Release();
                    case "wait": Engine.Run(Number(words[1])); return "waited " + words[1] + " s";
                    default: return "unknown command: " + words[0];
                }
            }
            catch (IndexOutOfRangeException) { return "missing argument for " + words[0]; }
            catch (FormatException) { return "not a number in: " + line; }
        }

        /// <summary>
        /// Parsing uses the invariant culture, so "0.5" always needs a dot whatever the system
        /// locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Presses the active, interactable button of that name, then runs a frame.</summary>
        public static string Click(string name)
        {
            var buttons = Find<Button>(name);
            // Exactly one active match is required. If a name is ambiguous, the caller must give
            // more of its path, such as "winPopup/menuButton".
            if (buttons.Count != 1) return (buttons.Count == 0 ? "no active button named " : "more than one button named ") + name;
            var button = buttons[0];
            // A button whose component is disabled or not interactable is refused, and its
            // listeners are not invoked.
            if (!button.interactable || !button.enabled) return name + " is not interactable";
            button.onClick.Invoke();
            Engine.RunFrame();
            return "clicked " + name;
        }

        public static string Drag(float dx, float dy)
        {
            // Uses the first behaviour found that handles drags. If it also handles begin-drag,
            // that event goes first, and the delta is sent in a single drag event.
            var handler = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<IDragHandler>().FirstOrDefault();
            if (handler == null) return "nothing to drag here";
            (handler as IBeginDragHandler)?.OnBeginDrag(new PointerEventData());
            handler.OnDrag(new PointerEventData { delta = new Vector2(dx, dy) });
            Engine.RunFrame();
            return "dragged " + dx + " " + dy;
        }

        /// <summary>Lifts the finger from the drag area, then runs a frame.</summary>
        public static string Release()
        {
            // Ends the drag on the first behaviour found that handles end-drag events.
            var handler = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<IEndDragHandler>().FirstOrDefault();
            if (handler == null) return "nothing to release here";
            handler.OnEndDrag(new PointerEventData());
            Engine.RunFrame();
            return "released";
        }

        /// <summary>
        /// Writes a header with the scene name, then every text (newlines flattened to spaces),
        /// then every button, marking the ones not interactable. Last come the enabled images with
        /// their fill amount to two decimals.
        /// </summary>
        public static string Show()
        {
            var sb = new StringBuilder("== " + Engine.ActiveScene + " ==\n");
            foreach (var p in Named<Text>()) sb.AppendLine("text   " + p.Key + ": " + p.Value.text.Replace("\n", " "));
            foreach (var p in Named<Button>()) sb.AppendLine("button " + p.Key + (p.Value.interactable && p.Value.enabled ? "" : " (not interactable)"));
            foreach (var p in Named<Image>().Where(p => p.Value.enabled))
                sb.AppendLine("image  " + p.Key + ": " + p.Value.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            return sb.ToString().TrimEnd();
        }

        /// <summary>Active components of a kind, each under the shortest path suffix that no other active object shares.</summary>
        public static List<KeyValuePair<string, T>> Named<T>() where T : Behaviour
        {
            // Each active object's path is computed once. Uniqueness is checked against all active
            // objects, not only those with a T.
            var active = Engine.SceneObjects.Where(g => g.activeInHierarchy).ToList();
            var paths = active.ToDictionary(g => g, Path);
            var result = new List<KeyValuePair<string, T>>();
            foreach (var g in active)
            {
                var c = g.GetComponent<T>();
                if (c == null) continue;
                var segments = paths[g];
                string name = null;
                // Tries suffixes of one segment, then two, and so on, falling back to the full
                // path. For example, two labels under LevelButton[0] and LevelButton[1] become
                // "LevelButton[0]/label" and "LevelButton[1]/label".
                for (int n = 1; n <= segments.Count && name == null; n++)
                {
                    string suffix = string.Join("/", segments.Skip(segments.Count - n));
                    if (n == segments.Count || paths.Values.Count(s => EndsWith(s, suffix)) == 1) name = suffix;
                }
                result.Add(new KeyValuePair<string, T>(name, c));
            }
            return result;
        }

        /// <summary>The active components of a kind whose path ends with the name given.</summary>
        public static List<T> Find<T>(string name) where T : Behaviour =>
            Engine.SceneObjects.Where(g => g.activeInHierarchy && g.GetComponent<T>() != null && EndsWith(Path(g), name))
                .Select(g => g.GetComponent<T>()).ToList();

        /// <summary>
        /// Matches whole segments only. "Button" matches ".../Button" but not ".../pauseButton",
        /// because a slash must come before the suffix.
        /// </summary>
        static bool EndsWith(List<string> segments, string suffix) =>
            string.Join("/", segments) == suffix || string.Join("/", segments).EndsWith("/" + suffix);

        /// <summary>
        /// Builds the path from the root down to the object. Siblings that share a name get their
        /// index among those same-named siblings, such as shipGun[1]. Root objects never get an
        /// index.
        /// </summary>
        static List<string> Path(GameObject g)
        {
            var segments = new List<string>();
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                var siblings = t.parent == null ? new List<Transform>() : t.parent.Cast<Transform>().Where(s => s.name == t.name).ToList();
                segments.Insert(0, siblings.Count > 1 ? t.name + "[" + siblings.IndexOf(t) + "]" : t.name);
            }
            return segments;
        }
    }
}
