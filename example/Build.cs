/*
 * Builds scene objects from code: named GameObjects placed under a parent at a local x and y, UI
 * objects that carry a RectTransform, Image and Text parts with blank sprites, 2D box colliders,
 * animation clips whose events come from a compact text form, and Animators whose controller maps
 * state names to clips. Every object maker goes through Place, so parenting, position and the
 * active flag are set the same way each time.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders use in place of the editor: objects, UI parts, blank
/// placeholder art and sound, colliders and animator controllers.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        return Place(new GameObject(name), parent, x, y, active);
    }

    public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        return Place(new GameObject(name, typeof(RectTransform)), parent, x, y, active);
    }

    /// <summary>
    /// The object is parented first with worldPositionStays false, and only then is its local
    /// position set, so x and y are relative to the parent. The active flag comes last, on an
    /// object that is already in place.
    /// </summary>
    static GameObject Place(GameObject go, Transform parent, float x, float y, bool active)
    {
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    public static Image Img(string name, Transform parent, float x = 0, float y = 0)
    {
        Image image = Ui(name, parent, x, y).AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    public static Text Txt(string name, Transform parent, float x = 0, float y = 0)
    {
        return Ui(name, parent, x, y).AddComponent<Text>();
    }

    public static Image[] Imgs(string name, Transform parent, int count)
    {
        Image[] images = new Image[count];
        for (int i = 0; i < count; i++)
        {
            // Names count from 1 while x steps by one per item, so Imgs("J", p, 3) gives J1, J2
            // and J3 at x 0, 1 and 2.
            images[i] = Img(name + (i + 1), parent, i, 0);
        }
        return images;
    }

    public static Text[] Txts(string name, Transform parent, int count)
    {
        Text[] texts = new Text[count];
        for (int i = 0; i < count; i++)
        {
            texts[i] = Txt(name + (i + 1), parent, i, 0);
        }
        return texts;
    }

    /// <summary>Missing art: a blank placeholder sprite.</summary>
    public static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>Missing sound: a blank placeholder clip.</summary>
    public static AudioClip Sound(string name)
    {
        return new AudioClip { name = name };
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, float offsetX, float offsetY, string tag, bool trigger = true)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(offsetX, offsetY);
        box.isTrigger = trigger;
        // A null tag leaves whatever tag the object already has.
        if (tag != null)
        {
            go.tag = tag;
        }
        return box;
    }

    /// <summary>
    /// A clip from "time:method[:argument]" events, as the editor's animation events would be.
    /// </summary>
    public static AnimationClip Clip(float length, string events, bool loop = false)
    {
        AnimationClip clip = new AnimationClip { length = length, loop = loop };
        // Events are separated by spaces, and repeated spaces give no empty events, so a string of
        // only spaces gives a clip with no events.
        foreach (string e in events.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] part = e.Split(':');
            string arg = part.Length > 2 ? part[2] : null;
            // One argument fills all three parameters, and a failed parse leaves that number at 0.
            // "0:AddMp:-10" gives float -10, int -10 and string "-10". "0.25:SetJ:JCombo" gives 0,
            // 0 and "JCombo". "0.3:GotoIdle" gives 0, 0 and null.
            float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f);
            int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i);
            clip.AddEvent(new AnimationEvent { time = float.Parse(part[0], CultureInfo.InvariantCulture), functionName = part[1], floatParameter = f, intParameter = i, stringParameter = arg });
        }
        return clip;
    }

    public static Animator Anim(GameObject go, string defaultState, params (string state, AnimationClip clip)[] states)
    {
        RuntimeAnimatorController controller = new RuntimeAnimatorController { defaultState = defaultState };
        // A later entry with the same state name overwrites the earlier clip in the controller.
        foreach ((string state, AnimationClip clip) in states)
        {
            controller.clips[state] = clip;
        }
        Animator animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = controller;
        return animator;
    }
}
