/*
 * Creates scene objects in code and attaches components to them. Go makes a named object,
 * optionally parented, at a local position. Add, Label, Button and Node build on Go; Cube builds
 * on a Unity primitive instead. Each helper returns the new object or component so the caller can
 * go on setting its fields.
 */
using UnityEngine;
using RENLEZA.UI.Nodes;

/// <summary>
/// Small helpers for laying out scene objects in code, as a level designer would in the editor.
/// </summary>
public static class Build
{
    public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // With no parent the object stays at the scene root, so the local position below is also
        // its world position.
        if (parent != null)
            go.transform.parent = parent;
        // The position is set after parenting so that x, y and z count from the parent.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        // Each component gets an object of its own, named after the argument.
        return Go(name, parent).AddComponent<T>();
    }

    public static GameObject Cube(string name, Transform parent, Vector3 pos, Vector3 scale, Material material = null)
    {
        // A primitive cube comes with a renderer and a collider and is one unit on a side, so the
        // scale below gives its size directly.
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.name = name;
        go.transform.parent = parent;
        go.transform.localPosition = pos;
        go.transform.localScale = scale;
        // With no material the primitive keeps its default one.
        if (material != null)
            go.GetComponent<Renderer>().sharedMaterial = material;
        return go;
    }

    /// <summary>A label; text in brackets is a localization key.</summary>
    public static UILabel Label(string name, Transform parent, string text)
    {
        GameObject go = Go(name, parent);
        // For example "[sound] on" gets a LocalizedUILabel, while "Fire" or an empty text gets a
        // plain UILabel.
        UILabel label = text.Contains("[") ? go.AddComponent<LocalizedUILabel>() : go.AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>A clickable NGUI button with its press animation and a caption.</summary>
    public static T Button<T>(string name, Transform parent, string caption = null) where T : RENLEZA.UI.Button
    {
        GameObject go = Go(name, parent);
        go.AddComponent<UIEventTrigger>();
        go.AddComponent<UISprite>();
        TweenScale tween = go.AddComponent<TweenScale>();
        tween.from = Vector3.one;
        // The tween runs from full size down to 90% over 0.1 seconds.
        tween.to = new Vector3(0.9f, 0.9f, 0.9f);
        tween.duration = 0.1f;
        T button = go.AddComponent<T>();
        RENLEZA.UI.AnimatedButton animated = button as RENLEZA.UI.AnimatedButton;
        // Only AnimatedButton subclasses get the normal and pressed textures; any other Button
        // type skips this.
        if (animated != null)
        {
            animated.normal = new Texture("button");
            animated.pressed = new Texture("button_pressed");
        }
        if (caption != null)
            Label(name + "Label", go.transform, caption);
        return button;
    }

    /// <summary>A menu node that shows its content while it is active.</summary>
    public static MenuNode Node(string name, Transform parent, params GameObject[] content)
    {
        GameObject go = Go(name, parent);
        MenuNode node = go.AddComponent<MenuNode>();
        // A node given no content gets no ToggleContent at all.
        if (content.Length > 0)
        {
            ToggleContent toggle = go.AddComponent<ToggleContent>();
            toggle.Content = content;
            toggle.OnActive = ToggleAction.Enable;
            toggle.OnInactive = ToggleAction.Disable;
            // Content starts inactive, so it only appears once the ToggleContent shows it.
            foreach (GameObject c in content)
                c.SetActive(false);
        }
        return node;
    }

    public static GameObject[] Stars(Transform parent, int count)
    {
        GameObject[] stars = new GameObject[count];
        // Stars are named from 1, so a count of 3 gives Star1, Star2 and Star3; a count of 0 gives
        // an empty array.
        for (int i = 0; i < count; i++)
            stars[i] = Go("Star" + (i + 1), parent);
        return stars;
    }
}
