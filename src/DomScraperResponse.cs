namespace LorroFen.BrowserExtensions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// What DomScraper.ScrapeAsync hands its callback: the elements found, or the error.
    /// </summary>
    public class DomScraperResponse
    {
        public DomScraperResponse(bool isError, List<AutoFillElement> elements)
        {
            this.IsError = isError;
            this.Elements = elements;
        }

        public DomScraperResponse(bool isError, Exception exception)
        {
            this.IsError = isError;
            this.Exception = exception;
        }

        public bool IsError { get; }

        public List<AutoFillElement> Elements { get; }

        public Exception Exception { get; }
    }
}
