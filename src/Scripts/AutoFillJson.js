// A small JSON fallback, only for pages that have no JSON object.
if (typeof JSON === 'undefined') {
    window.JSON = {
        parse: function (text) {
            return eval('(' + text + ')');
        },
        stringify: function (value) {
            var parts = [];
            if (value === null || value === undefined) {
                return 'null';
            }
            if (typeof value === 'number' || typeof value === 'boolean') {
                return String(value);
            }
            if (typeof value === 'string') {
                return '"' + value.replace(/[\\"\u0000-\u001f]/g, function (c) {
                    return '\\u' + ('0000' + c.charCodeAt(0).toString(16)).slice(-4);
                }) + '"';
            }
            if (Object.prototype.toString.call(value) === '[object Array]') {
                for (var i = 0; i < value.length; i++) {
                    parts.push(JSON.stringify(value[i]));
                }
                return '[' + parts.join(',') + ']';
            }
            for (var key in value) {
                if (Object.prototype.hasOwnProperty.call(value, key) && value[key] !== undefined && typeof value[key] !== 'function') {
                    parts.push(JSON.stringify(key) + ':' + JSON.stringify(value[key]));
                }
            }
            return '{' + parts.join(',') + '}';
        }
    };
}
