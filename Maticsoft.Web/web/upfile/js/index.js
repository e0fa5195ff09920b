// The site's script, included by every page (BasePage.PageInit). It loads jQuery (copied here
// from the npm package by the build) and handles the ajax links: a link of class "ajaxlink" is
// fetched, and /ajax/*.aspx answer {error:0, data:{type, data}}: a dialog to show, an alert,
// script to run, an element to update ({id, html}) or a page to reload.
document.write('<script src="' + document.currentScript.src.replace(/index\.js.*$/, 'jquery.js') + '"><\/script>');
document.write('<script>jQuery.fn.pngFix = function () { return this; };<\/script>');

var outtime;
var X = {
    get: function (url) {
        jQuery.get(url, X.json, 'json');
        return false;
    },
    json: function (r) {
        var d = r.data;
        if (d.type == 'dialog') X.boxShow(d.data);
        else if (d.type == 'alert') alert(d.data);
        else if (d.type == 'eval') eval(d.data);
        else if (d.type == 'updater') jQuery('#' + d.data.id).html(d.data.html);
        else if (d.type == 'refresh') location.reload();
    },
    boxShow: function (html) {
        X.boxClose();
        jQuery('<div id="dialog-box" style="position:fixed;top:40px;left:50%;margin-left:-360px;width:720px;background:#fff;border:1px solid #999;padding:10px;z-index:99"></div>').html(html).appendTo('body');
    },
    boxClose: function () {
        jQuery('#dialog-box').remove();
        return false;
    },
    // the deal notices: /ajax/manage.aspx answers each step with script that asks for the next
    misc: {
        noticesms: function (id, nid) { return X.get('/ajax/manage.aspx?action=noticesms&id=' + id + '&nid=' + nid); },
        noticenextsms: function (id, nid) { return X.get('/ajax/manage.aspx?action=noticesmssubscribe&id=' + id + '&nid=' + nid); },
        noticenext: function (id, nid) { return X.get('/ajax/manage.aspx?action=noticesubscribe&id=' + id + '&nid=' + nid); }
    }
};

document.addEventListener('click', function (e) {
    var a = e.target.closest('a.ajaxlink');
    if (a) {
        e.preventDefault();
        X.get(a.href);
    }
});
