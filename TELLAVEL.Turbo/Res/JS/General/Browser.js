// What browser runs the page, read from the user agent.
var Browser = (function()
{
	var ua = navigator.userAgent, m;
	var b = {IE: false, Firefox: false, Opera: false, Safari: false, Chrome: false, Version: 0};
	if((m = /MSIE (\d+)/.exec(ua)) != null || (m = /Trident\/.*rv:(\d+)/.exec(ua)) != null) b.IE = true;
	else if((m = /Firefox\/(\d+)/.exec(ua)) != null) b.Firefox = true;
	else if((m = /OPR\/(\d+)/.exec(ua)) != null || (m = /Opera\/(\d+)/.exec(ua)) != null) b.Opera = true;
	else if((m = /Chrom(?:e|ium)\/(\d+)/.exec(ua)) != null) b.Chrome = true;
	else if((m = /Version\/(\d+).*Safari/.exec(ua)) != null) b.Safari = true;
	if(m != null) b.Version = parseInt(m[1], 10);
	return b;
})();
