// Stand-in for FairyGUI, the UI library that the windows use, which runs only inside Unity.
// It holds the members that the game's scripts call and does their work on plain objects:
// packages are read from small XML files in Resources (see UIPackage), windows show, hide and
// update, events bubble from a touched object up to the root, lists create their items from
// their provider, tweens run on game time. Nothing is drawn: images and loaders hold no pictures.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);
    public delegate void GTweenCallback();
    public delegate string ListItemProvider(int index);
    public delegate void ListItemRenderer(int index, GObject item);

    public class InputEvent
    {
        public float x;
        public float y;

        public Vector2 position { get { return new Vector2(x, y); } }
    }

    public class EventContext
    {
        public object data;
        public GObject sender;
        public InputEvent inputEvent = new InputEvent();
    }

    public class EventListener
    {
        List<Delegate> m_Callbacks = new List<Delegate>();

        /// <summary>
        /// Adding the same callback twice stores it twice here, so it runs twice on each call.
        /// FairyGUI removes a callback before adding it, so there it runs once.
        /// </summary>
        public void Add(EventCallback0 callback) { m_Callbacks.Add(callback); }
        public void Add(EventCallback1 callback) { m_Callbacks.Add(callback); }
        public void Remove(EventCallback0 callback) { m_Callbacks.Remove(callback); }
        public void Remove(EventCallback1 callback) { m_Callbacks.Remove(callback); }
        public bool isEmpty { get { return m_Callbacks.Count == 0; } }

        public void Call() { Call(new EventContext()); }

        public void Call(object data)
        {
            EventContext context = new EventContext();
            context.data = data;
            Call(context);
        }

        internal void Call(EventContext context)
        {
            foreach (Delegate callback in m_Callbacks.ToArray())
            {
                if (callback is EventCallback0)
                    ((EventCallback0)callback)();
                else
                    ((EventCallback1)callback)(context);
            }
        }
    }

    public enum RelationType
    {
        Width,
        Height,
        Size,
    }

    public enum ButtonMode
    {
        Common,
        Check,
        Radio,
    }

    public class GTweener
    {
        internal GObject m_Target;
        internal Vector2 m_Start;
        internal Vector2 m_End;
        internal float m_Duration;
        internal float m_Elapsed;
        internal GTweenCallback m_OnComplete;

        public GTweener OnComplete(GTweenCallback callback)
        {
            m_OnComplete = callback;
            return this;
        }

        /// <summary>Advances by game time; true once done.</summary>
        internal bool Tick(float dt)
        {
            m_Elapsed += dt;
            float t = m_Duration > 0 ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1f;
            if (!m_Target.isDisposed)
                m_Target.position = m_Start + (m_End - m_Start) * t;
            if (t < 1f)
                return false;
            if (m_OnComplete != null)
                m_OnComplete();
            return true;
        }
    }

    public class GObject
    {
        public string name = "";
        public bool visible = true;
        public float x;
        public float y;
        public float width;
        public float height;
        public float scaleX = 1f;
        public float scaleY = 1f;
        public GGroup group;
        internal GComponent m_Parent;
        internal GObject m_RelationTarget;
        internal List<GObject> m_SizeFollowers = new List<GObject>();

        public EventListener onClick = new EventListener();
        public EventListener onTouchBegin = new EventListener();
        public EventListener onTouchMove = new EventListener();
        public EventListener onTouchEnd = new EventListener();

        public bool isDisposed { get; private set; }
        public GComponent parent { get { return m_Parent; } }
        public virtual string text { get; set; }

        public Vector2 position
        {
            get { return new Vector2(x, y); }
            set { x = value.x; y = value.y; }
        }

        /// <summary>Objects related to this one by size change by as much.</summary>
        public void SetSize(float w, float h)
        {
            float dw = w - width, dh = h - height;
            width = w;
            height = h;
            foreach (GObject follower in m_SizeFollowers.ToArray())
                follower.SetSize(follower.width + dw, follower.height + dh);
        }

        public void SetScale(float sx, float sy)
        {
            scaleX = sx;
            scaleY = sy;
        }

        /// <summary>The object follows the target's size.</summary>
        public void AddRelation(GObject target, RelationType relationType)
        {
            // The relation type is ignored: each follower takes both the width and the height
            // change. In FairyGUI, a Width or Height relation follows only that one side.
            m_RelationTarget = target;
            target.m_SizeFollowers.Add(this);
        }

        public GComponent asCom { get { return this as GComponent; } }
        public GButton asButton { get { return this as GButton; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GImage asImage { get { return this as GImage; } }
        public GList asList { get { return this as GList; } }
        public GGroup asGroup { get { return this as GGroup; } }
        public GLoader asLoader { get { return this as GLoader; } }

        /// <summary>Moves to end over that much game time; timeScale 0 holds it.</summary>
        public GTweener TweenMove(Vector2 end, float duration)
        {
            GTweener tweener = new GTweener();
            tweener.m_Target = this;
            tweener.m_Start = position;
            tweener.m_End = end;
            tweener.m_Duration = duration;
            StageEngine.s_Tweeners.Add(tweener);
            return tweener;
        }

        /// <summary>Visible itself, in its group and up its parents.</summary>
        internal bool IsShown()
        {
            for (GObject o = this; o != null; o = o.m_Parent)
            {
                if (o.isDisposed || !o.visible || (o.group != null && !o.group.visible))
                    return false;
                if (o is GRoot)
                    return true;
            }
            return false;
        }

        public virtual void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            if (m_RelationTarget != null)
                m_RelationTarget.m_SizeFollowers.Remove(this);
            if (m_Parent != null)
                m_Parent.RemoveChild(this);
        }
    }

    public class GTextField : GObject
    {
    }

    public class GImage : GObject
    {
        public float fillAmount = 1f;
    }

    public class GLoader : GObject
    {
        public string url;
    }

    public class GGroup : GObject
    {
    }

    public class GGraph : GObject
    {
    }

    public class Controller
    {
        public string name;
        public int selectedIndex;
        public int pageCount = 2;
    }

    public delegate void PlayCompleteCallback();

    /// <summary>Plays for its duration in game time, then calls back; one with no duration plays
    /// until it is stopped.</summary>
    public class Transition
    {
        public string name;
        internal float m_Duration;
        float m_Elapsed;
        PlayCompleteCallback m_OnComplete;

        public bool playing { get; private set; }

        public void Play() { Play(null); }

        public void Play(PlayCompleteCallback onComplete)
        {
            playing = true;
            m_Elapsed = 0;
            m_OnComplete = onComplete;
            if (!StageEngine.s_Transitions.Contains(this))
                StageEngine.s_Transitions.Add(this);
        }

        public void Stop()
        {
            playing = false;
            StageEngine.s_Transitions.Remove(this);
        }

        internal void Tick(float dt)
        {
            m_Elapsed += dt;
            if (m_Duration <= 0 || m_Elapsed < m_Duration)
                return;
            Stop();
            if (m_OnComplete != null)
                m_OnComplete();
        }
    }

    public class GComponent : GObject
    {
        internal List<GObject> m_Children = new List<GObject>();
        internal List<Controller> m_Controllers = new List<Controller>();
        internal List<Transition> m_Transitions = new List<Transition>();

        public bool opaque;
        public int numChildren { get { return m_Children.Count; } }

        public GObject AddChild(GObject child)
        {
            if (child.m_Parent != null)
                child.m_Parent.RemoveChild(child);
            child.m_Parent = this;
            m_Children.Add(child);
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            if (m_Children.Remove(child))
                child.m_Parent = null;
            return child;
        }

        public GObject GetChildAt(int index) { return m_Children[index]; }

        /// <summary>Direct children only, as in FairyGUI.</summary>
        public GObject GetChild(string name)
        {
            foreach (GObject child in m_Children)
                if (child.name == name)
                    return child;
            return null;
        }

        public Controller GetController(string name)
        {
            foreach (Controller c in m_Controllers)
                if (c.name == name)
                    return c;
            return null;
        }

        public Transition GetTransition(string name)
        {
            foreach (Transition t in m_Transitions)
                if (t.name == name)
                    return t;
            return null;
        }

        public override void Dispose()
        {
            foreach (GObject child in m_Children.ToArray())
                child.Dispose();
            base.Dispose();
        }
    }

    public class GButton : GComponent
    {
        public bool selected;
        public ButtonMode mode;
    }

    public class ScrollPane
    {
        /// <summary>
        /// Setting posX here only stores the number. Only ScrollToView and ScrollItems re-lay the
        /// list and call onScroll. In FairyGUI, setting posX scrolls the pane.
        /// </summary>
        public float posX;
        public bool snapToItem;
        public float decelerationRate;
        public EventListener onScroll = new EventListener();
    }

    /// <summary>Lays its items in a row; a virtual list holds only the items in view, and a
    /// looping one repeats its items on both sides.</summary>
    public class GList : GComponent
    {
        public ListItemProvider itemProvider;
        public ListItemRenderer itemRenderer;
        public ScrollPane scrollPane = new ScrollPane();
        bool m_Loop;
        int m_NumItems;
        float m_ItemWidth;
        int m_FirstInView;

        public float viewWidth { get { return width; } }

        public void SetVirtualAndLoop() { m_Loop = true; }

        public int numItems
        {
            get { return m_NumItems; }
            set
            {
                m_NumItems = value;
                Refresh();
            }
        }

        /// <summary>
        /// This returns the item's place in the row, counting the looping copies: for three items
        /// on a looping list, it counts from 3 upward. FairyGUI returns the index of a child
        /// instead.
        /// </summary>
        public int GetFirstChildInView() { return m_FirstInView; }

        public void ScrollToView(int index)
        {
            scrollPane.posX = index * m_ItemWidth;
            Refresh();
            scrollPane.onScroll.Call();
        }

        /// <summary>Host: scrolls by whole items.</summary>
        internal void ScrollItems(int count)
        {
            scrollPane.posX += count * m_ItemWidth;
            Refresh();
            scrollPane.onScroll.Call();
        }

        void Refresh()
        {
            foreach (GObject child in m_Children.ToArray())
                child.Dispose();
            if (m_NumItems <= 0)
                return;
            GObject item = UIPackage.CreateObjectFromURL(itemProvider(0));
            m_ItemWidth = item.width > 0 ? item.width : viewWidth;
            float span = m_NumItems * m_ItemWidth;
            if (m_Loop)
                scrollPane.posX = span + ((scrollPane.posX % span) + span) % span;
            else
                scrollPane.posX = Mathf.Clamp(scrollPane.posX, 0, Mathf.Max(0, span - viewWidth));
            m_FirstInView = (int)(scrollPane.posX / m_ItemWidth + 0.001f);
            for (int i = m_FirstInView; i * m_ItemWidth < scrollPane.posX + viewWidth && (m_Loop || i < m_NumItems); i++)
            {
                if (i != m_FirstInView)
                    item = UIPackage.CreateObjectFromURL(itemProvider(i % m_NumItems));
                item.x = i * m_ItemWidth;
                AddChild(item);
                if (itemRenderer != null)
                    itemRenderer(i % m_NumItems, item);
            }
        }
    }

    public static class UIConfig
    {
        public static string defaultFont = "";
    }

    public class GRoot : GComponent
    {
        static GRoot s_Inst;

        /// <summary>The first use starts the stage's engine object, as FairyGUI's Stage does.</summary>
        public static GRoot inst
        {
            get
            {
                if (s_Inst == null)
                {
                    s_Inst = new GRoot();
                    GameObject stage = new GameObject("Stage");
                    stage.AddComponent<StageEngine>();
                    UnityEngine.Object.DontDestroyOnLoad(stage);
                }
                return s_Inst;
            }
        }

        public void SetContentScaleFactor(int designResolutionX, int designResolutionY)
        {
            // This stub makes the root exactly the design size. FairyGUI instead scales the
            // content to the screen and sizes the root from the screen.
            SetSize(designResolutionX, designResolutionY);
        }

        internal void ShowWindow(Window win)
        {
            AddChild(win);
        }

        internal void HideWindowImmediately(Window win)
        {
            RemoveChild(win);
        }
    }

    public class Window : GComponent
    {
        GComponent m_ContentPane;
        bool m_Inited;

        public GComponent contentPane
        {
            get { return m_ContentPane; }
            set
            {
                if (m_ContentPane != null)
                    RemoveChild(m_ContentPane);
                m_ContentPane = value;
                if (value != null)
                    AddChild(value);
            }
        }

        public bool isShowing { get { return m_Parent != null; } }

        /// <summary>The first show runs OnInit; every show then runs DoShowAnimation.</summary>
        public void Show()
        {
            if (isShowing)
                return;
            GRoot.inst.ShowWindow(this);
            if (!m_Inited)
            {
                m_Inited = true;
                OnInit();
            }
            DoShowAnimation();
        }

        public void Hide()
        {
            if (isShowing)
                DoHideAnimation();
        }

        public void HideImmediately()
        {
            if (!isShowing)
                return;
            GRoot.inst.HideWindowImmediately(this);
            OnHide();
        }

        public override void Dispose()
        {
            if (isShowing)
                HideImmediately();
            base.Dispose();
        }

        internal void Update() { OnUpdate(); }

        protected virtual void OnInit() { }
        protected virtual void OnShown() { }
        protected virtual void OnHide() { }
        protected virtual void OnUpdate() { }
        protected virtual void DoShowAnimation() { OnShown(); }
        protected virtual void DoHideAnimation() { HideImmediately(); }
    }

    /// <summary>The engine object that ticks the showing windows, the transitions and the tweens
    /// once a frame.</summary>
    public class StageEngine : MonoBehaviour
    {
        internal static List<GTweener> s_Tweeners = new List<GTweener>();
        internal static List<Transition> s_Transitions = new List<Transition>();

        void Update()
        {
            foreach (GObject child in GRoot.inst.m_Children.ToArray())
                if (child is Window && ((Window)child).isShowing)
                    ((Window)child).Update();
            foreach (Transition transition in s_Transitions.ToArray())
                transition.Tick(Time.deltaTime);
            foreach (GTweener tweener in s_Tweeners.ToArray())
                if (tweener.Tick(Time.deltaTime))
                    s_Tweeners.Remove(tweener);
        }
    }
}
