// Runs each mapping script of the login information ({"AutoFillMapping": [...]}) and returns, as
// JSON, whether every element was found and the elements with their results.
AutoFill.run = function (loginInformation) {
    var mappings = loginInformation.AutoFillMapping || [];
    var elements = [];
    var allFound = true;
    for (var i = 0; i < mappings.length; i++) {
        var element = eval(mappings[i]);
        elements.push(element);
        allFound = allFound && element.Result === 1;
    }
    return JSON.stringify({ AllFieldsFound: allFound, AutoFillMappings: elements });
};
/*AutoFillExecution*/
