// Fills one auto-fill element (Mode, Name, Selector, ReplacementValue, Result) in the page, sets
// its Result to 1 when the page has it and 0 when not, and returns it. An element in Click mode,
// or with no replacement value (an old click mapping), is clicked.
AutoFill.fill = function (element) {
    var target = null;
    try {
        target = document.querySelector(element.Selector);
    } catch (e) {
        target = null;
    }
    element.Result = target ? 1 : 0;
    if (!target || element.Mode === 'UnselectableLabel') {
        return element;
    }
    if (element.Mode === 'Focus') {
        target.focus();
    } else if (element.Mode === 'Click' || !element.ReplacementValue) {
        target.click();
    } else {
        target.value = element.ReplacementValue;
        var names = ['input', 'change'];
        for (var i = 0; i < names.length; i++) {
            var raised = document.createEvent('HTMLEvents');
            raised.initEvent(names[i], true, true);
            target.dispatchEvent(raised);
        }
    }
    return element;
};
