// Stand-in for FairyGUI's touch input, which inside Unity comes from the screen. StageHost is not
// FairyGUI's API: it is how the host (the example and the tests) taps, presses, releases and
// drags a showing object found by name, scrolls a list by whole items, and lists what the showing
// windows hold. Touch events bubble from the object up to the root, as in FairyGUI; an exception
// in a handler is logged, as Unity does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace FairyGUI
{
    public static class StageHost
    {
        static List<GObject> s_Pressed = new List<GObject>();

        /// <summary>The first showing object of that name, depth first from the root; null when
        /// none is shown.</summary>
        public static GObject FindShowing(string name)
        {
            return Find(GRoot.inst, name);
        }

        static GObject Find(GComponent com, string name)
        {
            foreach (GObject child in com.m_Children.ToArray())
            {
                if (child.name == name && child.IsShown())
                    return child;
                GComponent sub = child as GComponent;
                if (sub != null && child.IsShown())
                {
                    GObject found = Find(sub, name);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>Touch down and up, then click; a check button toggles and a radio button is
        /// selected before the click, as in FairyGUI.</summary>
        public static bool Tap(string name)
        {
            GObject obj = FindShowing(name);
            if (obj == null)
                return false;
            Vector2 at = Center(obj);
            Bubble(obj, "begin", at);
            Bubble(obj, "end", at);
            GButton button = obj as GButton;
            if (button != null && button.mode == ButtonMode.Check)
                button.selected = !button.selected;
            else if (button != null && button.mode == ButtonMode.Radio)
                button.selected = true;
            Bubble(obj, "click", at);
            return true;
        }

        public static bool Press(string name)
        {
            GObject obj = FindShowing(name);
            if (obj == null)
                return false;
            s_Pressed.Add(obj);
            Bubble(obj, "begin", Center(obj));
            return true;
        }

        /// <summary>Releases an object that was pressed or dragged.</summary>
        public static bool Release(string name)
        {
            GObject obj = s_Pressed.Find(o => o.name == name);
            if (obj == null)
                return false;
            s_Pressed.Remove(obj);
            Bubble(obj, "end", Center(obj));
            return true;
        }

        /// <summary>Presses the object at its centre and moves the touch by (dx, dy).</summary>
        public static bool Drag(string name, float dx, float dy)
        {
            if (!Press(name))
                return false;
            GObject obj = s_Pressed[s_Pressed.Count - 1];
            Bubble(obj, "move", Center(obj) + new Vector2(dx, dy));
            return true;
        }

        public static bool Scroll(string name, int items)
        {
            GList list = FindShowing(name) as GList;
            if (list == null)
                return false;
            Run(() => list.ScrollItems(items));
            return true;
        }

        static Vector2 Center(GObject obj)
        {
            Vector2 p = new Vector2(obj.width / 2, obj.height / 2);
            for (GObject o = obj; o != null; o = o.m_Parent)
                p += o.position;
            return p;
        }

        static void Bubble(GObject target, string kind, Vector2 at)
        {
            List<GObject> chain = new List<GObject>();
            for (GObject o = target; o != null; o = o.m_Parent)
                chain.Add(o);
            EventContext context = new EventContext();
            context.sender = target;
            context.inputEvent.x = at.x;
            context.inputEvent.y = at.y;
            foreach (GObject o in chain)
            {
                EventListener listener = kind == "begin" ? o.onTouchBegin : kind == "move" ? o.onTouchMove : kind == "end" ? o.onTouchEnd : o.onClick;
                Run(() => listener.Call(context));
            }
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>What the showing windows hold: a line per object with its text, selection,
        /// scale and whether it is hidden, then the controllers' pages and the playing
        /// transitions.</summary>
        public static string Describe()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GObject child in GRoot.inst.m_Children.ToArray())
            {
                if (child is Window)
                {
                    sb.AppendLine("window " + child.GetType().Name);
                    Describe(((Window)child).contentPane, sb, "  ");
                }
                else
                {
                    DescribeOne(child, sb, "");
                }
            }
            return sb.ToString();
        }

        static void Describe(GComponent com, StringBuilder sb, string indent)
        {
            foreach (Controller c in com.m_Controllers)
                sb.AppendLine(indent + "controller " + c.name + " = " + c.selectedIndex);
            foreach (Transition t in com.m_Transitions)
                if (t.playing)
                    sb.AppendLine(indent + "transition " + t.name + " playing");
            foreach (GObject child in com.m_Children)
                DescribeOne(child, sb, indent);
        }

        static void DescribeOne(GObject obj, StringBuilder sb, string indent)
        {
            string line = indent + obj.name + " [" + obj.GetType().Name + "]";
            if (!obj.visible || (obj.group != null && !obj.group.visible))
                line += " hidden";
            if (obj.text != null)
                line += " \"" + obj.text + "\"";
            if (obj is GButton && ((GButton)obj).selected)
                line += " selected";
            if (obj is GLoader)
                line += " url=" + ((GLoader)obj).url;
            if (obj.scaleX != 1f)
                line += " scale=" + obj.scaleX.ToString("0.00", CultureInfo.InvariantCulture);
            if (obj is GImage && ((GImage)obj).fillAmount < 1f)
                line += " fill=" + ((GImage)obj).fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            sb.AppendLine(line);
            if (obj is GComponent)
                Describe((GComponent)obj, sb, indent + "  ");
        }
    }
}
