// Stand-in engine host, UI part (the core part is in stubs/UnityEngine): what the host does on the screen's UI —
// a tap delivered through the EventSystems pointer handlers (as Unity's ExecuteEvents, bubbling to the parents),
// typing into an InputField, and the texts and buttons on show.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        // Taps the active object whose path ends with `path` (the last one in hierarchy order): pointer down, up and
        // click, as a touch does. False when nothing is there, neither it nor a parent takes the click, the graphic is no
        // raycast target (a UIButton in its click cool-down), or the clicked Selectable is not interactable.
        public static bool Click(string path)
        {
            GameObject target = FindByPath(path);
            if (target == null || !TakesPointer(target))
            {
                return false;
            }
            GameObject clickHandler = GetEventHandler<IPointerClickHandler>(target);
            GameObject press = GetEventHandler<IPointerDownHandler>(target);
            if (press == null)
            {
                press = clickHandler;
            }
            if (press == null)
            {
                return false;
            }
            PointerEventData data = new PointerEventData();
            Execute<IPointerDownHandler>(press, h => h.OnPointerDown(data));
            Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
            if (clickHandler == null || press != clickHandler || !Interactable(clickHandler))
            {
                return false;
            }
            Execute<IPointerClickHandler>(clickHandler, h => h.OnPointerClick(data));
            return true;
        }

        // Types `text` into the InputField of the active object whose path ends with `path`.
        public static bool Type(string path, string text)
        {
            GameObject target = FindByPath(path);
            if (target == null)
            {
                return false;
            }
            foreach (InputField field in Handlers<InputField>(target))
            {
                if (!field.IsInteractable())
                {
                    return false;
                }
                field.text = text;
                return true;
            }
            return false;
        }

        // (path, text) of every active, enabled Text with a non-empty text, in hierarchy order.
        public static IEnumerable<KeyValuePair<string, string>> Texts()
        {
            List<KeyValuePair<string, string>> texts = new List<KeyValuePair<string, string>>();
            foreach (KeyValuePair<GameObject, string> entry in ActiveObjects())
            {
                foreach (Text text in Handlers<Text>(entry.Key))
                {
                    if (!string.IsNullOrEmpty(text.text))
                    {
                        texts.Add(new KeyValuePair<string, string>(entry.Value, text.text));
                    }
                }
            }
            return texts;
        }

        // The path of every active, enabled and interactable Button, in hierarchy order.
        public static IEnumerable<string> Buttons()
        {
            List<string> buttons = new List<string>();
            foreach (KeyValuePair<GameObject, string> entry in ActiveObjects())
            {
                foreach (Button button in Handlers<Button>(entry.Key))
                {
                    if (button.IsInteractable())
                    {
                        buttons.Add(entry.Value);
                        break;
                    }
                }
            }
            return buttons;
        }

        // Every active object of the scene with its path, in hierarchy order.
        private static List<KeyValuePair<GameObject, string>> ActiveObjects()
        {
            List<KeyValuePair<GameObject, string>> objects = new List<KeyValuePair<GameObject, string>>();
            foreach (GameObject root in Roots)
            {
                AddActive(root, root.name, objects);
            }
            return objects;
        }

        private static void AddActive(GameObject go, string path, List<KeyValuePair<GameObject, string>> objects)
        {
            if (go == null || !go.activeSelf)
            {
                return;
            }
            objects.Add(new KeyValuePair<GameObject, string>(go, path));
            Transform transform = go.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                AddActive(child, path + "/" + child.name, objects);
            }
        }

        // As Unity's raycaster: an object with graphics takes the pointer only through an enabled raycast target.
        private static bool TakesPointer(GameObject go)
        {
            bool hasGraphic = false;
            foreach (Component component in go.transform.GetComponents<Component>())
            {
                Graphic graphic = component as Graphic;
                if (graphic == null)
                {
                    continue;
                }
                hasGraphic = true;
                if (graphic.enabled && graphic.raycastTarget)
                {
                    return true;
                }
            }
            return !hasGraphic;
        }

        private static bool Interactable(GameObject go)
        {
            foreach (Selectable selectable in Handlers<Selectable>(go))
            {
                if (!selectable.IsInteractable())
                {
                    return false;
                }
            }
            return true;
        }

        // The components of `go` that are T and would get an event (a Behaviour only when active and enabled).
        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> handlers = new List<T>();
            foreach (Component component in go.transform.GetComponents<Component>())
            {
                T handler = component as T;
                if (handler == null)
                {
                    continue;
                }
                Behaviour behaviour = component as Behaviour;
                if (behaviour == null || behaviour.isActiveAndEnabled)
                {
                    handlers.Add(handler);
                }
            }
            return handlers;
        }

        // As ExecuteEvents.GetEventHandler: the object itself or its nearest parent with a handler of T.
        private static GameObject GetEventHandler<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        // As ExecuteEvents.Execute: every handler of the object; an exception is logged and the others still run.
        private static void Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            foreach (T handler in Handlers<T>(go))
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
