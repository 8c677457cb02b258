// Stand-in for FairyGUI's UIPackage, which runs only inside Unity. A package here is one small XML
// file in Resources, read through UnityEngine.Resources:
//   <package name="P"><component name="C" width height> children </component> ... </package>
// A component's children are <component>, <button mode="Check|Radio" selected>, <text text>,
// <image>, <loader>, <list>, <group> and <graph> elements (name, x, y, width, height, visible,
// group); an element with src="Package/Component" is a copy of that package's component. A
// component's <controller name pages> and <transition name duration> elements are its controllers
// and transitions (one with no duration plays until it is stopped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
    public class UIPackage
    {
        static Dictionary<string, UIPackage> s_Packages = new Dictionary<string, UIPackage>();
        Dictionary<string, XElement> m_Components = new Dictionary<string, XElement>();

        public string name { get; private set; }

        /// <summary>Loads the package file at that path in the Resources folder.</summary>
        public static UIPackage AddPackage(string assetPath)
        {
            TextAsset asset = Resources.Load<TextAsset>(assetPath);
            if (asset == null)
                throw new Exception("FairyGUI: Cannot load ui package in '" + assetPath + "'");
            return AddPackage(XElement.Parse(asset.text));
        }

        public static UIPackage AddPackage(AssetBundle bundle)
        {
            // FairyGUI can load a package from an AssetBundle; this stub always throws here
            // instead.
            throw new NotSupportedException("FairyGUI stand-in: packages load from Resources, not from asset bundles");
        }

        public static UIPackage AddPackage(AssetBundle desc, AssetBundle res)
        {
            // The res bundle is ignored here, whereas FairyGUI reads the descriptions from desc
            // and the textures and sounds from res; with this stub the call ends in the one-bundle
            // overload and throws.
            return AddPackage(desc);
        }

        static UIPackage AddPackage(XElement root)
        {
            UIPackage pkg = new UIPackage();
            pkg.name = (string)root.Attribute("name");
            foreach (XElement item in root.Elements())
                pkg.m_Components[(string)item.Attribute("name")] = item;
            s_Packages[pkg.name] = pkg;
            return pkg;
        }

        public static UIPackage GetByName(string name)
        {
            UIPackage pkg;
            return s_Packages.TryGetValue(name, out pkg) ? pkg : null;
        }

        public static void RemovePackage(string packageIdOrName)
        {
            // Packages are keyed only by their name here, so a package id, which FairyGUI also
            // accepts, throws.
            if (!s_Packages.Remove(packageIdOrName))
                throw new Exception("FairyGUI: invalid package name or id: " + packageIdOrName);
        }

        /// <summary>Builds a fresh object tree of that package's component.</summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            XElement def;
            if (pkg == null || !pkg.m_Components.TryGetValue(resName, out def))
            {
                Debug.LogError("FairyGUI: resource not found - " + resName + " in " + pkgName);
                return null;
            }
            return Build(def, def.Name.LocalName);
        }

        /// <summary>Takes a URL of the form "ui://Package/Item".</summary>
        public static GObject CreateObjectFromURL(string url)
        {
            // A URL with no '/' after the prefix throws here, while FairyGUI gives null for an
            // item it cannot resolve.
            string[] parts = url.Substring("ui://".Length).Split('/');
            return CreateObject(parts[0], parts[1]);
        }

        static GObject Build(XElement def, string kind)
        {
            GObject obj;
            string src = (string)def.Attribute("src");
            if (src != null)
                obj = CreateObject(src.Split('/')[0], src.Split('/')[1]);
            else
                obj = New(kind);
            GComponent com = obj as GComponent;
            Dictionary<GObject, string> grouped = new Dictionary<GObject, string>();
            foreach (XElement child in def.Elements())
            {
                string childKind = child.Name.LocalName;
                if (childKind == "controller")
                {
                    Controller c = new Controller();
                    c.name = (string)child.Attribute("name");
                    c.pageCount = child.Attribute("pages") != null ? (int)child.Attribute("pages") : 2;
                    com.m_Controllers.Add(c);
                }
                else if (childKind == "transition")
                {
                    Transition t = new Transition();
                    t.name = (string)child.Attribute("name");
                    t.m_Duration = child.Attribute("duration") != null ? Number((string)child.Attribute("duration")) : 0f;
                    com.m_Transitions.Add(t);
                }
                else
                {
                    GObject item = Build(child, childKind);
                    com.AddChild(item);
                    if (child.Attribute("group") != null)
                        grouped[item] = (string)child.Attribute("group");
                }
            }
            foreach (KeyValuePair<GObject, string> pair in grouped)
                pair.Key.group = com.GetChild(pair.Value) as GGroup;
            Apply(def, obj);
            return obj;
        }

        static GObject New(string kind)
        {
            switch (kind)
            {
                case "component": return new GComponent();
                case "button": return new GButton();
                case "text": return new GTextField();
                case "image": return new GImage();
                case "loader": return new GLoader();
                case "list": return new GList();
                case "group": return new GGroup();
                case "graph": return new GGraph();
            }
            throw new Exception("FairyGUI stand-in: unknown element " + kind);
        }

        static void Apply(XElement def, GObject obj)
        {
            foreach (XAttribute a in def.Attributes())
            {
                string v = a.Value;
                switch (a.Name.LocalName)
                {
                    case "name": obj.name = v; break;
                    case "x": obj.x = Number(v); break;
                    case "y": obj.y = Number(v); break;
                    case "width": obj.width = Number(v); break;
                    case "height": obj.height = Number(v); break;
                    case "visible": obj.visible = v != "false"; break;
                    case "text": obj.text = v; break;
                    case "selected": ((GButton)obj).selected = v == "true"; break;
                    case "mode": ((GButton)obj).mode = (ButtonMode)Enum.Parse(typeof(ButtonMode), v); break;
                }
            }
        }

        static float Number(string v) { return float.Parse(v, CultureInfo.InvariantCulture); }
    }
}
