// Stand-in for the browser engine (Internet Explorer on Windows, Mono's Gecko engine on Linux).
// Part of stubs/, not the product: one node class plays the document and its elements for the
// WinForms HtmlDocument / HtmlElement wrappers. There is no real DOM: GetElementById hands out one
// element per id, which remembers what is set on it (ScrollTop, InnerHTML, attributes, ...).

using System;
using System.Collections.Generic;
using System.IO;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
#pragma warning disable 67 // events the wrappers subscribe to but a stand-in never raises

    public class Node : IDocument, IElement
    {
        readonly Node owner;                                  // null for the document itself
        readonly string url;
        readonly string tag;
        readonly Dictionary<string, Node> byId = new Dictionary<string, Node>();
        readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        internal Node(Node owner, string urlOrTag)
        {
            this.owner = owner;
            if (owner == null) url = urlOrTag; else tag = urlOrTag;
        }

        Node Doc { get { return owner ?? this; } }

        // One element per key for the whole document, made on first use (thread-safe: the app may ask off the UI thread).
        Node Cached(string key, string tagName, string id)
        {
            // Unlike a browser DOM, where an id that no element carries gives null, any id here
            // (and the body and html elements) gets an element, made on first request and handed
            // back on each later one.
            lock (Doc.byId)
            {
                Node n;
                if (!Doc.byId.TryGetValue(key, out n))
                {
                    Doc.byId[key] = n = new Node(Doc, tagName);
                    if (id != null)
                        n.attributes["id"] = id;
                }
                return n;
            }
        }

        static NotSupportedException NoDom() { return new NotSupportedException("the browser stand-in has no DOM"); }

        // ---- IDocument ----

        public IElement GetElementById(string id) { return Cached("#" + id, "DIV", id); }

        /// <summary>
        /// No script runs: it is printed on standard output and null is returned, where a real
        /// engine would evaluate it.
        /// </summary>
        public string InvokeScript(string script)
        {
            WebBrowser.PrintScript(script);
            return null;
        }

        public string Url { get { return Doc.url; } }
        public IElement Body { get { return Cached("<body>", "BODY", null); } }
        public IElement DocumentElement { get { return Cached("<html>", "HTML", null); } }
        public string Title { get; set; }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public string Domain { get { return ""; } }
        public string ActiveLinkColor { get; set; }
        public string Background { get; set; }
        public string BackColor { get; set; }
        public string ForeColor { get; set; }
        public string LinkColor { get; set; }
        public string VisitedLinkColor { get; set; }
        public IElement Active { get { return null; } }
        public IDocumentType DocType { get { return null; } }
        public IDOMImplementation Implementation { get { return null; } }
        public IWindow Window { get { return null; } }
        public IElementCollection Anchors { get { throw NoDom(); } }
        public IElementCollection Applets { get { throw NoDom(); } }
        public IElementCollection Forms { get { throw NoDom(); } }
        public IElementCollection Images { get { throw NoDom(); } }
        public IElementCollection Links { get { throw NoDom(); } }
        public IStylesheetList Stylesheets { get { throw NoDom(); } }
        public IAttribute CreateAttribute(string name) { throw NoDom(); }
        public IElement CreateElement(string tagName) { return new Node(Doc, tagName.ToUpperInvariant()); }
        public IElement GetElement(int x, int y) { return null; }
        public IElementCollection GetElementsByTagName(string name) { throw NoDom(); }
        public void Write(string text) { }
        public event EventHandler LoadStopped;

        // ---- IElement ----

        public int ScrollTop { get; set; }
        public int ScrollLeft { get; set; }
        /// <summary>
        /// Sizes and offsets are always 0 here because nothing is laid out, while a browser reports
        /// the rendered geometry.
        /// </summary>
        public int ScrollHeight { get { return 0; } }
        public int ScrollWidth { get { return 0; } }
        public int ClientHeight { get { return 0; } }
        public int ClientWidth { get { return 0; } }
        public int OffsetHeight { get { return 0; } }
        public int OffsetWidth { get { return 0; } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public IElement OffsetParent { get { return null; } }
        public string InnerText { get; set; }
        public string InnerHTML { get; set; }
        public string OuterText { get; set; }
        public string OuterHTML { get; set; }
        public string Style { get; set; }
        public int TabIndex { get; set; }
        public string TagName { get { return tag ?? "#document"; } }
        public bool Disabled { get; set; }
        public Stream ContentStream { get { return null; } }
        public IElementCollection All { get { throw NoDom(); } }
        public IElementCollection Children { get { throw NoDom(); } }
        /// <summary>
        /// The child is returned but not attached, so it never shows up under this element as it
        /// would in a browser.
        /// </summary>
        public IElement AppendChild(IElement child) { return child; }
        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { }
        public bool HasAttribute(string name) { return attributes.ContainsKey(name); }
        public string GetAttribute(string name) { string v; return attributes.TryGetValue(name, out v) ? v : ""; }
        public void SetAttribute(string name, string value) { attributes[name] = value; }

        // ---- INode ----

        public INode AppendChild(INode child) { return child; }
        public INode InsertBefore(INode child, INode refChild) { return child; }
        public INode ReplaceChild(INode child, INode oldChild) { return oldChild; }
        public INode RemoveChild(INode child) { return child; }
        public void FireEvent(string name) { }
        /// <summary>
        /// Handlers are not kept and no DOM event is ever raised, unlike a browser engine.
        /// </summary>
        public void AttachEventHandler(string name, EventHandler handler) { }
        public void DetachEventHandler(string name, EventHandler handler) { }
        public void AttachEventHandler(string name, Delegate handler) { }
        public void DetachEventHandler(string name, Delegate handler) { }
        public IAttributeCollection Attributes { get { throw NoDom(); } }
        public INodeList ChildNodes { get { throw NoDom(); } }
        public INode FirstChild { get { return null; } }
        public INode LastChild { get { return null; } }
        public INode Next { get { return null; } }
        public INode Previous { get { return null; } }
        public INode Parent { get { return null; } }
        public IDocument Owner { get { return Doc; } }
        public string LocalName { get { return TagName.ToLowerInvariant(); } }
        public NodeType Type { get { return owner == null ? NodeType.Document : NodeType.Element; } }
        public string Value { get; set; }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter,
            MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
    }

#pragma warning restore 67
}
