// Traditional Chinese view (cookie totw=zh_tw, set by /ajax/system.aspx?action=locale): loads
// OpenCC's converter (cn2t.js, copied here from the npm package opencc-js by the build) and
// turns the page's text into traditional Chinese once it is loaded.
document.write('<script src="' + document.currentScript.src.replace(/zhtotw\.js.*$/, 'cn2t.js') + '"><\/script>');
document.addEventListener('DOMContentLoaded', function () {
    document.documentElement.lang = 'zh-CN'; // the converter changes the elements of this language
    OpenCC.HTMLConverter(OpenCC.Converter({ from: 'cn', to: 'tw' }), document.documentElement, 'zh-CN', 'zh-TW').convert();
});
