// Stand-in for the CsQuery HTML DOM library, which no package registry serves here.
// Only the members that the project calls; parsing and selectors are handed on to AngleSharp,
// downloads to the framework's HttpWebRequest.
namespace CsQuery
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using AngleSharp.Dom;
    using AngleSharp.Html.Dom;
    using AngleSharp.Html.Parser;
    using CsQuery.Web;

    public class CQ : IEnumerable<DomObject>
    {
        private readonly List<INode> nodes;

        internal CQ(IEnumerable<INode> nodes)
        {
            this.nodes = nodes.ToList();
        }

        public int Length => this.nodes.Count;

        public DomObject Document => new DomObject(this.nodes.Select(node => node as IDocument ?? node.Owner).FirstOrDefault());

        public CQ this[string selector] => new CQ(this.nodes.OfType<IParentNode>().SelectMany(node => node.QuerySelectorAll(selector)).Distinct());

        public static CQ Create(string html)
        {
            return new CQ(new[] { new HtmlParser().ParseDocument(html ?? string.Empty) });
        }

        /// <summary>
        /// Downloads the page in the background, then calls success with the parsed page or fail
        /// with the error.
        /// </summary>
        public static void CreateFromUrlAsync(string url, Action<CsqWebResponse> success, Action<CsqWebResponse> fail, ServerConfig options = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            if (options != null && options.TimeoutSeconds > 0)
            {
                request.Timeout = request.ReadWriteTimeout = (int)(options.TimeoutSeconds * 1000);
            }

            Task.Run(() =>
            {
                var response = new CsqWebResponse();
                try
                {
                    using (var webResponse = request.GetResponse())
                    using (var reader = new StreamReader(webResponse.GetResponseStream()))
                    {
                        response.Dom = Create(reader.ReadToEnd());
                    }
                }
                catch (Exception exception)
                {
                    response.Error = exception.Message;
                    response.WebException = exception as WebException;
                    fail(response);
                    return;
                }

                success(response);
            });
        }

        public string Attr(string name)
        {
            return this.nodes.OfType<IElement>().Select(element => element.GetAttribute(name)).FirstOrDefault();
        }

        public string Text()
        {
            return string.Concat(this.nodes.Select(node => node.TextContent));
        }

        public string Val()
        {
            var element = this.nodes.OfType<IElement>().FirstOrDefault();
            return element is IHtmlTextAreaElement textArea ? textArea.Value
                : element is IHtmlSelectElement select ? select.Value
                : element?.GetAttribute("value");
        }

        public CQ Closest(string selector)
        {
            return new CQ(this.nodes.OfType<IElement>().Select(element => element.Closest(selector)).Where(element => element != null).Distinct());
        }

        public IEnumerator<DomObject> GetEnumerator()
        {
            return this.nodes.Select(node => new DomObject(node)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// One node of the page: an element, or the document itself.
    /// </summary>
    public class DomObject
    {
        private readonly INode node;

        internal DomObject(INode node)
        {
            this.node = node;
        }

        public string Id => (this.node as IElement)?.Id;

        public bool HasClasses => this.Classes.Any();

        public IEnumerable<string> Classes => (IEnumerable<string>)(this.node as IElement)?.ClassList ?? new string[0];

        public CQ Cq()
        {
            return new CQ(new[] { this.node });
        }
    }
}

namespace CsQuery.Web
{
    using System.Net;

    public class ServerConfig
    {
        public double TimeoutSeconds { get; set; }
    }

    public class CsqWebResponse
    {
        public CQ Dom { get; internal set; }

        public string Error { get; internal set; }

        public WebException WebException { get; internal set; }
    }
}
