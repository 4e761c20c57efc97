// Stand-in for the NSoup HTML library, which no registry serves: only the members that the
// reports (004, 008, 015) call, written from those calls. Parsing, CSS selectors and the DOM are
// handed on to AngleSharp.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using IElement = AngleSharp.Dom.IElement;
using IDocument = AngleSharp.Dom.IDocument;
using AngleSharp.Html.Parser;
using NSoup.Nodes;
using NSoup.Select;

namespace NSoup
{
    public static class NSoupClient
    {
        public static Document Parse(string html)
        {
            return new Document(new HtmlParser().ParseDocument(html ?? ""));
        }
    }
}

namespace NSoup.Nodes
{
    /// <summary>
    /// Every node the reports reach is an element, so a node wraps an AngleSharp element.
    /// </summary>
    public class Node
    {
        internal readonly IElement Dom;

        internal Node(IElement dom)
        {
            Dom = dom;
        }

        public Attributes Attributes => new Attributes(Dom);

        /// <summary>
        /// A missing attribute gives "".
        /// </summary>
        public string Attr(string key)
        {
            return Dom.GetAttribute(key) ?? "";
        }

        public void Remove()
        {
            Dom.Remove();
        }

        /// <summary>
        /// A deep copy, outside the document.
        /// </summary>
        public Node Clone()
        {
            return new Element((IElement)Dom.Clone(true));
        }
    }

    public class Element : Node
    {
        internal Element(IElement dom) : base(dom)
        {
        }

        public Elements Children => new Elements(Dom.Children);

        /// <summary>
        /// Matching elements below this one, in document order.
        /// </summary>
        public Elements Select(string cssQuery)
        {
            return new Elements(Dom.QuerySelectorAll(cssQuery));
        }

        public void Attr(string key, string value)
        {
            Dom.SetAttribute(key, value);
        }

        /// <summary>
        /// The text of the element and its children, white space collapsed and trimmed.
        /// </summary>
        public string Text()
        {
            return Regex.Replace(Dom.TextContent, @"\s+", " ").Trim();
        }

        public void Text(string text)
        {
            Dom.TextContent = text;
        }

        public void AppendChild(Node child)
        {
            Dom.AppendChild(child.Dom);
        }

        public void AddClass(string className)
        {
            Dom.ClassList.Add(className);
        }

        public string OuterHtml()
        {
            return Dom.OuterHtml;
        }
    }

    public class Document : Element
    {
        internal Document(IDocument document) : base(document.DocumentElement)
        {
        }
    }

    public class Attributes
    {
        private readonly IElement _dom;

        internal Attributes(IElement dom)
        {
            _dom = dom;
        }

        public string this[string key] => _dom.GetAttribute(key) ?? "";

        public bool ContainsKey(string key)
        {
            return _dom.HasAttribute(key);
        }
    }
}

namespace NSoup.Select
{
    public class Elements : List<Element>
    {
        internal Elements(IEnumerable<IElement> elements)
        {
            foreach (var element in elements)
            {
                Add(new Element(element));
            }
        }

        public bool IsEmpty => Count == 0;

        /// <summary>
        /// Takes every element of the list out of its document.
        /// </summary>
        public void Remove()
        {
            foreach (var element in this)
            {
                element.Remove();
            }
        }
    }
}
