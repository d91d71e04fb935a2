using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using TELLAVEL.Turbo;
using Xunit;

namespace TELLAVEL.Tests
{
    public class ObfuscatorTests
    {
        // The script's output under node, or null where node is not installed.
        static string Node(string script)
        {
            // Only a Win32Exception from starting a missing executable becomes null. The script
            // goes in on standard input, and closing that input lets node see the end of the
            // script and run it.
            try
            {
                var p = Process.Start(new ProcessStartInfo("node") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
                p.StandardInput.Write(script);
                p.StandardInput.Close();
                // All output is read before WaitForExit, so node can never block on a full output
                // pipe while the test waits for it to exit.
                var output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
            catch (System.ComponentModel.Win32Exception) { return null; }
        }

        [Fact]
        public void ScriptLosesCommentsAndSpacesButNotItsMeaning()
        {
            // The input holds cases where dropping a line break or space would change the meaning:
            // a return followed by a newline, a leading ++, a + +b and a - -b, comment-like text
            // inside a string, a regex with slashes, and nested template literals.
            var script = "var a = 1 // one\nvar b = a\n++b\n/* two */ function f(s) {\n\treturn\n\ts\n}\nvar g = () => {}\n[a, b].forEach(function (x) { console.log(x) })\n"
                + "console.log(a + +b, a - -b, 6 / 2 / 1, f(1), \"// not /* a */ comment\", /\\/\\*[/]x/.source, `t ${`i ${a / b} /* n */`}`)\n";
            var min = new JSObfuscator().Obfuscate(script, false);
            Assert.Equal("var a=1\nvar b=a\n++b\nfunction f(s){return\ns}\nvar g=()=>{}\n[a,b].forEach(function(x){console.log(x)})\n"
                + "console.log(a+ +b,a- -b,6/2/1,f(1),\"// not /* a */ comment\",/\\/\\*[/]x/.source,`t ${`i ${a / b} /* n */`}`)", min);
            // Where node is missing both sides are null, so the comparison passes without running
            // anything.
            Assert.Equal(Node(script), Node(min));
        }

        [Fact]
        public void IdsAreShortenedConsistentlyAndGivenBack()
        {
            var js = new JSObfuscator();
            // The test only asks that the short name be under four characters.
            var id = js.ObfuscateId("__JE", true);
            Assert.True(id.Length < 4);
            // The registered name is replaced as a bare identifier and after a dot, but not inside
            // the quoted string.
            var min = js.Obfuscate("__JE[0] = x.__JE + '__JE';", true);
            Assert.Equal(id + "[0]=x." + id + "+'__JE';", min);
            Assert.Equal("__JE", js.ClarifyId(id));
            Assert.Equal("__JE[0]=x.__JE+'__JE';", js.Clarify(min));
            // A short name that was never handed out throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => js.ClarifyId("unknown"));
        }

        [Fact]
        public void NoKeywordBecomesAnId()
        {
            var js = new JSObfuscator();
            // A thousand distinct names must give a thousand distinct short ids, and none of them
            // may be the two-letter keywords do, if or in.
            var ids = Enumerable.Range(0, 1000).Select(i => js.ObfuscateId("n" + i, true)).ToList();
            Assert.Equal(1000, ids.Distinct().Count());
            Assert.Empty(ids.Intersect(new[] { "do", "if", "in" }));
        }

        [Fact]
        public void StylesheetAndScriptsShareShortenedClassesAndIds()
        {
            // The CSS side runs inside an HttpContext whose handler is a TPage with OptimizeStyles
            // on. The finally block resets HttpContext.Current to null so later tests start
            // without this context.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null)) { Handler = new TPage { OptimizeStyles = true } };
            try
            {
                var js = new JSObfuscator();
                // The CSS object is built on the JS one, so the class menu and the id top get the
                // same short names, a and b, in the stylesheet and in script strings.
                var css = new CSSObfuscator(js);
                Assert.Equal("div .a a,#b .a:hover>span{color:red;}", css.Obfuscate("div .menu a, #top .menu:hover > span { color: red; } /* c */", true));
                // Strings passed to a selector-style call or assigned to className have their
                // names replaced and are rewritten with double quotes. The other string in the
                // script keeps its single quotes.
                Assert.Equal("$(\"a c\");el.className=\"a\";x.Find(\".a #b\");", js.Obfuscate("$('menu open'); el.className = 'menu'; x.Find('.menu #top');", false));
                // Values are split on any whitespace, trimmed and joined with single spaces.
                // ClarifyValues accepts the double space and maps back to the long names.
                Assert.Equal("a c", css.ObfuscateValues(" menu\topen ", true));
                Assert.Equal("menu open", css.ClarifyValues("a  c"));
                Assert.Equal(".menu #top{}", css.Clarify(".a #b{}"));
                // A quoted string outside any rule is a CSSSyntaxException.
                Assert.Throws<CSSSyntaxException>(() => css.Obfuscate("a { color: red; } 'x'", true));
                // a comment that ends in "**/"
                Assert.Equal("b{}", css.Obfuscate("/* c **/ b { }", true));
                // descendants that start with an attribute or a pseudo-class, or follow one
                Assert.Equal("div [title],a :hover,[title] a,:not(p) b{}", css.Obfuscate("div [title], a :hover, [title] a, :not(p) b { }", true));
                // a className statement without a semicolon, at the end of a block and of the script
                Assert.Equal("function f(el){el.className=\"a\"}\nvar s='menu'", js.Obfuscate("function f(el) { el.className = 'menu' }\nvar s = 'menu'", false));
                Assert.Equal("el.className=\"a\"", js.Obfuscate("el.className = 'menu'", false));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
