/*
 * Collects fillable page elements from HTML and returns them as a flat list of AutoFillElement
 * entries. The HTML is either fetched from a URL in the background or passed in as markup.
 * ScrapeAsync fetches the page through CsQuery, hands the loaded DOM to ParseHtmlElements, and
 * reports the single outcome through a callback as a DomScraperResponse. ParseHtmlElements runs
 * four CsQuery selections and turns each matching element into a selector plus a display name,
 * grouping the results under one header entry per non-empty group. GetLabelText finds display text
 * from related elements, and EscapeSelectorValue rewrites values before they go into selector
 * strings; the class keeps no state between calls.
 */
namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using CsQuery;
    using CsQuery.Web;

    public static class DomScraper
    {
        /// <summary>
        /// Returns at once and delivers each outcome only through callback. timeoutInSeconds, 30 by
        /// default, is handed to CsQuery as the request timeout through ServerConfig.
        /// </summary>
        public static void ScrapeAsync(string url, Action<DomScraperResponse> callback, double timeoutInSeconds = 30)
        {
            try
            {
                // A null or empty url throws here, but the outer catch below catches the throw, so
                // callers receive an error response instead of an exception.
                if (string.IsNullOrEmpty(url))
                {
                    throw new ArgumentException("Wrong argument");
                }

                // CsQuery calls the first handler with the loaded response and the second handler
                // with a failed one. Both handlers build their DomScraperResponse themselves.
                CQ.CreateFromUrlAsync(
                    url, 
                    response => {
                        // Parsing runs inside the success handler, where the outer catch no longer
                        // applies. This inner catch is what turns a parse error into an error
                        // response instead of an unhandled exception. The callback is called after
                        // it, so an error the callback throws is not reported to it again.
                        List<AutoFillElement> scrapedElements;
                        try
                        {
                            scrapedElements = ParseHtmlElements(response.Dom);
                        }
                        catch (Exception e)
                        {
                            // The parse error becomes the inner exception of a new one. The return
                            // keeps the success response from also being sent.
                            callback(new DomScraperResponse(true, new Exception("ScrapAsync internal exception: ", e)));
                            return;
                        }
                        // Sent only when parsing finished without throwing. The list can be empty
                        // when the page has no matching elements.
                        callback(new DomScraperResponse(false, scrapedElements));
                    }, 
                    response => {
                        // The failed response's error text becomes the exception message, and its
                        // WebException is kept as the inner exception.
                        callback(new DomScraperResponse(true, new Exception(response.Error, response.WebException)));
                    },
                    new ServerConfig
                    {
                        TimeoutSeconds = timeoutInSeconds
                    });
            }
            catch (Exception e)
            {
                // Catches only what goes wrong before CreateFromUrlAsync returns, such as the url
                // check above. Errors inside the two handlers happen later and are reported there.
                callback(new DomScraperResponse(true, e));
            }
        }

        /// <summary>
        /// Parses raw markup with CQ.Create and runs the same extraction, so callers that already
        /// hold the HTML skip the network path.
        /// </summary>
        public static List<AutoFillElement> ParseHtmlElementsWithString(string dom)
        {
            return ParseHtmlElements(CQ.Create(dom));
        }

        /// <summary>
        /// Four passes, one per CsQuery selection, each fill their own list. Every element is
        /// classified by the first of three rules that applies, and elements that meet none are
        /// dropped. Nothing removes duplicates across passes, so an element matched by two
        /// selections yields two entries.
        /// </summary>
        public static List<AutoFillElement> ParseHtmlElements(CQ dom)
        {
            // The final result is filled only at the end from the four group lists below. This
            // keeps each group together no matter where its elements sit in the document.
            var autoFillElements = new List<AutoFillElement>();
            var autoFillElementListInputTxts = new List<AutoFillElement>();
            var autoFillElementListInputPwds = new List<AutoFillElement>();
            var autoFillElementListForms = new List<AutoFillElement>();
            var autoFillElementListOthers = new List<AutoFillElement>();

            // First pass, over the selection named by HiddenStrings.Get(1322), in the order the
            // query returns the elements.
            foreach (var element in dom[HiddenStrings.Get(1322)])
            {
                var cqDomElement = element.Cq();
                var id = element.Id;
                var type = cqDomElement.Attr(HiddenStrings.Get(1333));

                // element.Id can be null when the element has no id, so it is set to empty before
                // ToLower. The lowercased id is reused in the Name selector and as the start of
                // the Class selector.
                if (id == null)
                {
                    id = string.Empty;
                }
                id = id.ToLower();

                // A missing type attribute becomes empty, and only a non-empty type is lowercased,
                // so the skip test below always compares a lowercased value.
                if (type == null)
                {
                    type = string.Empty;
                }
                if (!string.IsNullOrEmpty(type))
                {
                    type = type.ToLower();
                }

                // Elements whose lowercased type equals any of these three strings are left out of
                // this pass entirely, before any selector is built.
                if (type == HiddenStrings.Get(1342) ||
                    type == HiddenStrings.Get(1355) ||
                    type == HiddenStrings.Get(1366))
                {
                    continue;
                }

                // Rule 1 is checked first. A non-empty attribute 1377 wins even when attribute
                // 1413 or classes are also present, and gives Mode Name.
                if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1377))))
                {
                    var name = cqDomElement.Attr(HiddenStrings.Get(1377));
                    // When no label text is found, the display name falls back to the raw
                    // attribute value, so Name is never empty in this branch.
                    var label = GetLabelText(cqDomElement);
                    if (string.IsNullOrEmpty(label))
                    {
                        label = name;
                    }

                    // The format string receives the lowercased id as argument 0 and the escaped
                    // attribute value as argument 1. An element without an id passes an empty
                    // string as argument 0.
                    var complete = string.Format(
                        HiddenStrings.Get(1386),
                        id,
                        EscapeSelectorValue(name)
                    );

                    autoFillElementListInputTxts.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Name,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1413))))
                {
                    // Rule 2 applies only when attribute 1377 is empty or missing. Attribute 1413
                    // is read through Attr, separately from the element.Id value used above.
                    var elementId = cqDomElement.Attr(HiddenStrings.Get(1413));
                    var label = GetLabelText(cqDomElement);
                    if (string.IsNullOrEmpty(label))
                    {
                        label = elementId;
                    }

                    // Only the escaped value goes into this format, as argument 0; the lowercased
                    // id plays no part in this branch.
                    var complete = string.Format(
                        HiddenStrings.Get(1418),
                        EscapeSelectorValue(elementId)
                    );

                    autoFillElementListInputTxts.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Id,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (element.HasClasses)
                {
                    // Rule 3 applies only when both attributes are empty. The selector is the
                    // lowercased id followed by each class, each one preceded by the
                    // HiddenStrings.Get(1427) string. For id Main and classes x and y this gives
                    // main, then that string and x, then that string and y. With no id, it starts
                    // directly with the first prefix, and class names are neither escaped nor
                    // lowercased.
                    var console = new StringBuilder(id);

                    foreach (var className in element.Classes)
                    {
                        console.Append(string.Concat(HiddenStrings.Get(1427), className));
                    }

                    var complete1 = GetLabelText(cqDomElement);
                    if (string.IsNullOrEmpty(complete1))
                    {
                        // Without label text, the display name repeats the selector text, so it is
                        // non-empty whenever a class exists.
                        complete1 = console.ToString();
                    }

                    // Mode Class stores the raw builder text as Selector, rather than the result
                    // of a format string as in the other two modes.
                    autoFillElementListInputTxts.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Class,
                                Selector = console.ToString(),
                                Name = complete1
                            }
                        );
                }
            }

            // Second pass. It uses the same three rules and GetLabelText lookup as the first pass
            // but applies no type filter, and its results go to autoFillElementListInputPwds.
            foreach (var element in dom[HiddenStrings.Get(1430)])
            {
                var cqDomElement = element.Cq();
                var id = element.Id;

                if (id == null)
                {
                    id = string.Empty;
                }
                id = id.ToLower();

                if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1377))))
                {
                    var name = cqDomElement.Attr(HiddenStrings.Get(1377));
                    var label = GetLabelText(cqDomElement);
                    if (string.IsNullOrEmpty(label))
                    {
                        label = name;
                    }

                    var complete = string.Format(
                        HiddenStrings.Get(1386),
                        id,
                        EscapeSelectorValue(name)
                    );

                    autoFillElementListInputPwds.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Name,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1413))))
                {
                    var elementId = cqDomElement.Attr(HiddenStrings.Get(1413));
                    var label = GetLabelText(cqDomElement);
                    if (string.IsNullOrEmpty(label))
                    {
                        label = elementId;
                    }

                    var complete = string.Format(
                        HiddenStrings.Get(1418),
                        EscapeSelectorValue(elementId)
                    );

                    autoFillElementListInputPwds.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Id,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (element.HasClasses)
                {
                    var console = new StringBuilder(id);

                    foreach (var className in element.Classes)
                    {
                        console.Append(string.Concat(HiddenStrings.Get(1427), className));
                    }

                    var complete1 = GetLabelText(cqDomElement);
                    if (string.IsNullOrEmpty(complete1))
                    {
                        complete1 = console.ToString();
                    }

                    autoFillElementListInputPwds.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Class,
                                Selector = console.ToString(),
                                Name = complete1
                            }
                        );
                }
            }

            // Third pass. Labels here come from the element itself, not from GetLabelText, and a
            // type filter applies again.
            foreach (var element in dom[HiddenStrings.Get(1443)])
            {
                var cqDomElement = element.Cq();
                var id = element.Id;
                var type = cqDomElement.Attr(HiddenStrings.Get(1333));

                if (id == null)
                {
                    id = string.Empty;
                }
                id = id.ToLower();

                if (type == null)
                {
                    type = string.Empty;
                }
                if (!string.IsNullOrEmpty(type))
                {
                    type = type.ToLower();
                }

                // Only the HiddenStrings.Get(1355) type is skipped. The other two values that the
                // first pass excludes are kept here.
                if (type == HiddenStrings.Get(1355))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1377))))
                {
                    var name = cqDomElement.Attr(HiddenStrings.Get(1377));
                    // Label order in this pass is the trimmed own text, then the trimmed value
                    // from Val, then the attribute value. Whitespace-only text trims to empty and
                    // so falls through to the next source; for example, text of two spaces and a
                    // value of space, Send, space give Send.
                    var label = cqDomElement.Text();
                    if (label == null)
                    {
                        label = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(label))
                    {
                        label = label.Trim();
                    }
                    if (string.IsNullOrEmpty(label))
                    {
                        label = cqDomElement.Val();
                        if (label == null)
                        {
                            label = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(label))
                        {
                            label = label.Trim();
                        }
                        if (string.IsNullOrEmpty(label))
                        {
                            label = name;
                        }
                    }

                    // Same Name-mode format as the first pass, so equal attributes produce equal
                    // selectors across passes.
                    var complete = string.Format(
                        HiddenStrings.Get(1386),
                        id,
                        EscapeSelectorValue(name)
                    );

                    autoFillElementListForms.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Name,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1413))))
                {
                    // Same Id rule as the earlier passes, combined with this pass's label order:
                    // own text, then value, then attribute.
                    var elementId = cqDomElement.Attr(HiddenStrings.Get(1413));
                    var label = cqDomElement.Text();
                    if (label == null)
                    {
                        label = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(label))
                    {
                        label = label.Trim();
                    }
                    if (string.IsNullOrEmpty(label))
                    {
                        label = cqDomElement.Val();
                        if (label == null)
                        {
                            label = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(label))
                        {
                            label = label.Trim();
                        }
                        if (string.IsNullOrEmpty(label))
                        {
                            label = elementId;
                        }
                    }

                    var complete = string.Format(
                        HiddenStrings.Get(1418),
                        EscapeSelectorValue(elementId)
                    );

                    autoFillElementListForms.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Id,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (element.HasClasses)
                {
                    var console = new StringBuilder(id);

                    foreach (var className in element.Classes)
                    {
                        console.Append(string.Concat(HiddenStrings.Get(1427), className));
                    }

                    // Same fallback chain for the Class rule, except that it ends with the built
                    // selector text instead of an attribute value.
                    var complete1 = cqDomElement.Text();
                    if (complete1 == null)
                    {
                        complete1 = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(complete1))
                    {
                        complete1 = complete1.Trim();
                    }
                    if (string.IsNullOrEmpty(complete1))
                    {
                        complete1 = cqDomElement.Val();
                        if (complete1 == null)
                        {
                            complete1 = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(complete1))
                        {
                            complete1 = complete1.Trim();
                        }
                        if (string.IsNullOrEmpty(complete1))
                        {
                            complete1 = console.ToString();
                        }
                    }

                    autoFillElementListForms.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Class,
                                Selector = console.ToString(),
                                Name = complete1
                            }
                        );
                }
            }

            // Fourth pass. There is no type filter, labels come from own text and value as in the
            // third pass, and results go to autoFillElementListOthers.
            foreach (var element in dom[HiddenStrings.Get(1534)])
            {
                var cqDomElement = element.Cq();
                var id = element.Id;

                if (id == null)
                {
                    id = string.Empty;
                }
                id = id.ToLower();

                if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1377))))
                {
                    var name = cqDomElement.Attr(HiddenStrings.Get(1377));
                    var label = cqDomElement.Text();
                    if (label == null)
                    {
                        label = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(label))
                    {
                        label = label.Trim();
                    }
                    if (string.IsNullOrEmpty(label))
                    {
                        label = cqDomElement.Val();
                        if (label == null)
                        {
                            label = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(label))
                        {
                            label = label.Trim();
                        }
                        if (string.IsNullOrEmpty(label))
                        {
                            label = name;
                        }
                    }

                    var complete = string.Format(
                        HiddenStrings.Get(1386),
                        id,
                        EscapeSelectorValue(name)
                    );

                    autoFillElementListOthers.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Name,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (!string.IsNullOrEmpty(cqDomElement.Attr(HiddenStrings.Get(1413))))
                {
                    var elementId = cqDomElement.Attr(HiddenStrings.Get(1413));
                    var label = cqDomElement.Text();
                    if (label == null)
                    {
                        label = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(label))
                    {
                        label = label.Trim();
                    }
                    if (string.IsNullOrEmpty(label))
                    {
                        label = cqDomElement.Val();
                        if (label == null)
                        {
                            label = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(label))
                        {
                            label = label.Trim();
                        }
                        if (string.IsNullOrEmpty(label))
                        {
                            label = elementId;
                        }
                    }

                    var complete = string.Format(
                        HiddenStrings.Get(1418),
                        EscapeSelectorValue(elementId)
                    );

                    autoFillElementListOthers.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Id,
                                Selector = complete,
                                Name = label
                            }
                        );
                }
                else if (element.HasClasses)
                {
                    var console = new StringBuilder(id);

                    foreach (var className in element.Classes)
                    {
                        console.Append(string.Concat(HiddenStrings.Get(1427), className));
                    }

                    var complete1 = cqDomElement.Text();
                    if (complete1 == null)
                    {
                        complete1 = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(complete1))
                    {
                        complete1 = complete1.Trim();
                    }
                    if (string.IsNullOrEmpty(complete1))
                    {
                        complete1 = cqDomElement.Val();
                        if (complete1 == null)
                        {
                            complete1 = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(complete1))
                        {
                            complete1 = complete1.Trim();
                        }
                        if (string.IsNullOrEmpty(complete1))
                        {
                            complete1 = console.ToString();
                        }
                    }

                    autoFillElementListOthers.Add(new AutoFillElement
                            {
                                Mode = AutoFillMode.Class,
                                Selector = console.ToString(),
                                Name = complete1
                            }
                        );
                }
            }

            // Each non-empty group is preceded by a header entry built with the one-argument
            // AutoFillElement constructor, and empty groups get no header. The group order is
            // fixed: autoFillElementListInputTxts, autoFillElementListInputPwds,
            // autoFillElementListForms, then autoFillElementListOthers.
            if (autoFillElementListInputTxts.Count > 0)
            {
                autoFillElements.Add(new AutoFillElement(HiddenStrings.Get(1537)));
                autoFillElements.AddRange(autoFillElementListInputTxts);
            }
            
            if (autoFillElementListInputPwds.Count > 0)
            {
                autoFillElements.Add(new AutoFillElement(HiddenStrings.Get(1566)));
                autoFillElements.AddRange(autoFillElementListInputPwds);
            }
            
            if (autoFillElementListForms.Count > 0)
            {
                autoFillElements.Add(new AutoFillElement(HiddenStrings.Get(1587)));
                autoFillElements.AddRange(autoFillElementListForms);
            }

            if (autoFillElementListOthers.Count > 0)
            {
                autoFillElements.Add(new AutoFillElement(HiddenStrings.Get(1602)));
                autoFillElements.AddRange(autoFillElementListOthers);
            }
            
            // Never null. A DOM that matches nothing gives an empty list, and one entry in the
            // first group plus two in the fourth give five items: header, entry, header, entry,
            // entry.
            return autoFillElements;
        }

        /// <summary>
        /// Applies one fixed replacement to a selector value. Callers pass only values already
        /// checked as non-empty, or an empty string for a missing one, so this is never reached with null.
        /// </summary>
        private static string EscapeSelectorValue(string value)
        {
            // string.Replace changes every occurrence of the search string, not only the first
            // one.
            return value.Replace(HiddenStrings.Get(1649), HiddenStrings.Get(1710));
        }
        
        /// <summary>
        /// Looks for display text in three steps and stops at the first step that finds any
        /// element. First comes a document-wide query built around the element's attribute 1413,
        /// then the same query built around attribute 1377. Last comes the nearest element matching
        /// HiddenStrings.Get(1745), starting from the element itself and moving up through its
        /// ancestors.
        /// </summary>
        private static string GetLabelText(CQ element)
        {
            // If the attribute is missing, an empty value is escaped instead, so the query
            // still runs with an empty value in the middle.
            var labels = element.Document.Cq()[string.Concat(
                HiddenStrings.Get(1717),
                EscapeSelectorValue(element.Attr(HiddenStrings.Get(1413)) ?? string.Empty),
                HiddenStrings.Get(1740))];

            if (labels.Length == 0)
            {
                // Reached only when the first query matched nothing. The same prefix and suffix
                // wrap the escaped attribute 1377 value instead.
                labels = element.Document.Cq()[string.Concat(
                    HiddenStrings.Get(1717),
                    EscapeSelectorValue(element.Attr(HiddenStrings.Get(1377)) ?? string.Empty),
                    HiddenStrings.Get(1740))];
            }

            if (labels.Length == 0)
            {
                // Closest checks the element and then its ancestors upward. This step can
                // therefore find an enclosing element even when neither document query matched.
                labels = element.Closest(HiddenStrings.Get(1745));
            }
            
            if (labels.Length > 0)
            {
                // When several elements matched, Text gives their combined text, which is then
                // trimmed as a whole.
                var text = labels.Text();
                if (text != null)
                {
                    return text.Trim();
                }
            }
            
            // Empty rather than null, so callers can test the result with string.IsNullOrEmpty and
            // fall back to their own value.
            return string.Empty;
        }
    }
}
