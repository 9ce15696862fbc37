/*
 * Produces an HTML page that plays one MP4 URL full-screen in a web browser view. SetVideoUrl
 * stores the URL and GetHtmlString later builds the page around it, so SetVideoUrl must be called
 * first or the source src is empty. The URL is escaped by EncodeAttribute before it goes inside a
 * double-quoted src attribute.
 */
namespace GameTubePortable.Models
{
    class VideoHtmlMaker
    {
        private string _VideoTargetUri { get; set; }

        public VideoHtmlMaker()
        {

        }

        public void SetVideoUrl(string _VideoUrl)
        {
            _VideoTargetUri = _VideoUrl;
        }

        /// <summary>
        /// 웹 브라우저 뷰에 재생시킬 HTML 문자열을 리턴함
        /// </summary>
        /// <returns></returns>
        public string GetHtmlString()
        {
            return MakeBaseHtml();
        }

        /// <summary>
        /// Replaces &amp; first so that the entities added by the later replacements are not
        /// escaped again; for example, a&amp;"b becomes a&amp;amp;&amp;quot;b. A null value gives
        /// an empty string.
        /// </summary>
        private static string EncodeAttribute(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("'", "&#39;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// The page has no html or head element. Its script defines vidplay, which toggles play and
        /// pause on the element with id VideoToken, and the video element is fixed to fill the
        /// whole viewport on a black background.
        /// </summary>
        private string MakeBaseHtml()
        {
            return
            @"
            <script type=""text/javascript"">
            function vidplay() 
            {
                var video = document.getElementById(""VideoToken"");
                if (video.paused) 
                {
                    video.play();
                } 
                else 
                {
                    video.pause();
                }
            }
            </script>
            
            <body bgcolor=""#000000"">
            <video id=""VideoToken"" controls=""controls"" preload=""preload"" scrolling=""no"" style=""position:fixed;background-color:black;top:0px;left:0px;bottom:0px;right:0px;width:100%;height:100%;border:none;margin:0;padding:0;overflow:hidden;z-index:999999;"">
            <source class=""xm2-mp4"" src = """ + EncodeAttribute(_VideoTargetUri) + @""" type =""video/mp4"">
            </video>
            </body>
            ";
        }
    }
}
