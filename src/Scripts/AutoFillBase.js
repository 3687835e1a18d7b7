// The namespace object that the other auto-fill scripts extend.
var AutoFill = window.AutoFill || {};
