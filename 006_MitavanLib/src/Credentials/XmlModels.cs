/*
 * Holds the data classes for notifications. XmlSerializer-mapped types cover a nested param,
 * value, struct and member layout and a flat activity record. MyMitavanBriefcase owns a list of
 * MyMitavanBriefcasePost objects, and its WriteHTML opens the target file exclusively with a retry
 * loop, truncates it and writes one styled card per post. MyMitavanBriefcasePost adds a
 * Unix-seconds conversion and name formatting, while MyMitavanBriefcasePost2 is a separate plain
 * property bag.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

using Mitavan.Lib.IO;
using Mitavan.Lib.Images;
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials
{
    #region Classes

    /// <summary>
    /// Root of the nesting Param, Value, Struct, Member list, MemberValue, with each level mapped
    /// to one child element.
    /// </summary>
    public class Param
    {
        [XmlElement("value")]
        public Value Value { get; set; }
    }

    public class Value
    {
        [XmlElement("struct")]
        public Struct Struct { get; set; }
    }

    public class Struct
    {
        /// <summary>
        /// XmlElement on a list maps each repeated member element directly inside struct, with no
        /// wrapper element.
        /// </summary>
        [XmlElement("member")]
        public List<Member> Members { get; set; }
    }

    public class Member
    {
        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("value")]
        public MemberValue Value { get; set; }
    }

    /// <summary>
    /// Each property maps its own child element, and an absent element leaves its property null;
    /// the i4 value is int? so a missing integer stays distinct from 0.
    /// </summary>
    public class MemberValue
    {
        [XmlElement("array")]
        public ArrayValue ArrayValue { get; set; }

        [XmlElement("i4")]
        public int? IntegerValue { get; set; }

        [XmlElement("string")]
        public string StringValue { get; set; }

        [XmlElement("base64")]
        public string Base64Value { get; set; }
    }

    public class ArrayValue
    {
        /// <summary>
        /// Maps data as a wrapper whose value children each deserialize into a Value, so arrays can
        /// hold nested structs.
        /// </summary>
        [XmlArray("data")]
        [XmlArrayItem("value")]
        public List<Value> Data { get; set; }
    }

    /// <summary>
    /// Flat record whose properties map one-to-one to snake_case elements; the int properties make
    /// deserialization fail if their element text is not an integer.
    /// </summary>
    public class LatestActivity
    {
        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("text")]
        public string Text { get; set; }

        [XmlElement("comment")]
        public string Comment { get; set; }

        [XmlElement("comment_lastname")]
        public string CommentLastName { get; set; }

        [XmlElement("lastname")]
        public string LastName { get; set; }

        [XmlElement("nid")]
        public int Nid { get; set; }

        [XmlElement("is_edited")]
        public int IsEdited { get; set; }

        [XmlElement("comment_uid")]
        public string CommentUid { get; set; }

        [XmlElement("comment_firstname")]
        public string CommentFirstName { get; set; }

        [XmlElement("uid")]
        public int Uid { get; set; }

        [XmlElement("post_url")]
        public string PostUrl { get; set; }

        [XmlElement("groupname")]
        public string GroupName { get; set; }

        [XmlElement("is_post")]
        public int IsPost { get; set; }

        [XmlElement("gid")]
        public int Gid { get; set; }

        [XmlElement("firstname")]
        public string FirstName { get; set; }

        [XmlElement("timestamp")]
        public int Timestamp { get; set; }
    }
    #endregion

    #region MyMitavanBriefcase
    public class MyMitavanBriefcase
    {
        public List<MyMitavanBriefcasePost> Posts { get; set; }
        /// <summary>
        /// Computed from Posts on every read, so it tracks the list's current size.
        /// </summary>
        public int TotalNotifications { get { return this.Posts.Count; } }

        public DateTime UpdateTime { get; set; }
        public bool isCached { get; set; } = false;

        public string URL { get; set; }
        public string SoftwareId { get; set; }

        #region Constructor/Destructor
        public MyMitavanBriefcase()
        {
            this.Posts = new List<MyMitavanBriefcasePost>();
        }
        #endregion

        #region Write Html
        /// <summary>
        /// Same retry settings as the license reader: up to 50 opens, 100 ms apart, retried only on
        /// a sharing violation.
        /// </summary>
        private static readonly int FILE_ACCESS_INTERVAL = 100;
        private static readonly int FILE_ACCESS_NUM_TRIES = 50;
        private static readonly int SHARING_VIOLATION_HRESULT = unchecked((int)0x80070020);

        /// <summary>
        /// Opens the HTML file exclusively and creates it if missing. Any IOException other than a
        /// sharing violation, or one on the final attempt, is rethrown into WriteHTML's catch.
        /// </summary>
        private FileStream HtmlFileStream(string path)
        {
            FileStream fs;
            for (int i = 0; i < FILE_ACCESS_NUM_TRIES; i++)
            {
                fs = null;
                try
                {
                    fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    return fs;
                }
                catch (IOException exception)
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }

                    if (Marshal.GetHRForException(exception) == SHARING_VIOLATION_HRESULT
                            && i < FILE_ACCESS_NUM_TRIES - 1)
                    {
                        Thread.Sleep(FILE_ACCESS_INTERVAL);
                    }
                    else
                    {
                        throw exception;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Returns true once the page is written, or false after showing any exception in a message
        /// box, so callers never receive the exception.
        /// </summary>
        public bool WriteHTML(string myfile)
        {
            try
            {
                using (FileStream fs = HtmlFileStream(myfile))
                {
                    fs.Position = 0;
                    // OpenOrCreate keeps the old bytes, so truncating first stops a shorter page
                    // from leaving the tail of the previous one after the closing html tag.
                    fs.SetLength(0);

                    // leaveOpen true lets the outer using close the stream after the writer
                    // flushes. The page is a fixed style block, then one card per post, then
                    // closing tags.
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8, 128, true))
                    {
                        sw.Write("<!DOCTYPE html><head><meta http-equiv='X-UA-Compatible' content='IE=edge'/></head><style>");
                        sw.Write("body { text-align: left; font-family: Sans-serif; font-size: 14px; line-height: 1.5; margin: 0px; background: #f0f0f0; }");
                        sw.Write("p { margin: 1em 0; }");
                        //Card Elements
                        sw.Write(".card { margin: 10px; background: #fdfefe; border-radius: 4px; font-size: 14px;}");
                        sw.Write(".card-content-inner { padding: 16px 16px 8px 16px; position: relative; }");
                        sw.Write(".card-content-inner>p:first-child { margin-top: 0;}");
                        sw.Write(".card-content-inner>p:last-child { margin-bottom: 0;}");
                        sw.Write(".card-content-inner img { max-width: 100%; height: auto; }");
                        sw.Write(".card-footer { border-radius: 0 0 2px 2px; font-size: 12px; color: #757575; position: relative; padding: 5px 16px; box-sizing: border-box; display: -webkit-box; display: -ms-flexbox; display: -webkit-flex; display: flex; -webkit-box-pack: justify; -ms-flex-pack: justify; -webkit-justify-content: space-between; justify-content: space-between; -webkit-box-align: center; -ms-flex-align: center; -webkit-align-items: center; align-items: center; }");
                        sw.Write(".card-header { display: block; padding: 10px 10px 5px 10px; }");
                        sw.Write(".user-name { margin-left: 50px; font-size: 14px; font-weight: 600; }");
                        sw.Write(".user-companyname { margin-left: 50px; font-size: 13px; color: #757575; }");
                        sw.Write(".profilepic2 { -ms-interpolation-mode: bicubic !important; image-rendering: optimizeQuality !important; max-height: 35px; min-height: 35px; width: auto; height: auto; border-radius: 50%; border: 3px solid rgba(0,0,0,.14); box-sizing: content-box; float: left; }");
                        sw.Write("</style><body>");

                        int i = 0;
                        foreach (MyMitavanBriefcasePost mp in this.Posts)
                        {
                            i++;

                            //Get ImageBase64
                            string imageUrl = @"https://login.example/images/nouser.png";
                            // A post with an Image embeds it inline as a Base64 data URI, so the
                            // page needs no separate image files; otherwise the card uses a fixed
                            // placeholder picture address.
                            if (mp.Image != null)
                            {
                                imageUrl = string.Format("data:image/jpg;base64,{0}", ImageUtil.ImageToBase64(mp.Image));
                            }

                            // The card shows Timestamp with the D format, the current culture's
                            // long date pattern, so no time of day appears.
                            string url = String.IsNullOrWhiteSpace(mp.PostUrl) ? String.Empty : mp.PostUrl;
                            // The Go to post link appears only when PostUrl has non-whitespace
                            // text, and the URL is HTML-encoded before it goes into the href.
                            string urlHtml = String.IsNullOrWhiteSpace(url) ? String.Empty : "<div style='text-align: right;'><a href='" + System.Net.WebUtility.HtmlEncode(url) + "' target='_blank' rel='noopener noreferrer'>Go to post</a></div>";

                            //image, title, timestamp, content, urlHtml, group
                            sw.Write("<div class='card'><div class='card-header'><img src='" + imageUrl + "' class='profilepic2' /><div class='user-name'>" + System.Net.WebUtility.HtmlEncode(mp.Title) +
                                        "</div><div class='user-companyname'>" + mp.Timestamp.ToString("D") + "</div></div><hr noshade style='margin: 5px 0px 0px 0px; height: 2px; border: none; color: #f0f0f0; background-color: #f0f0f0;'>" +
                                        "<div class='card-content'><div class='card-content-inner'>" + mp.Text + urlHtml + "</div></div><hr noshade style='margin: 5px 0px 0px 0px; height: 2px; border: none; color: #f0f0f0; background-color: #f0f0f0;'>" +
                                        "<div class='card-footer'><div></div><div style='text-align: right;'>" + System.Net.WebUtility.HtmlEncode(mp.GroupName) + "</div></div>\t</div>");
                        }

                        // The closing tags are written even when Posts is empty, which gives a
                        // page with only the style block.
                        sw.Write("</body></html>");
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return false;
            }

            return true;
        }
        #endregion
    }
    #endregion
    #region MyMitavanBriefcasePost
    /// <summary>
    /// Image is the picture WriteHTML embeds in the card; a null Image falls back to the
    /// placeholder address.
    /// </summary>
    public class MyMitavanBriefcasePost
    {
        //Following legacy API
        public bool IsPost { get; set; }
        public string GroupName { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Uid { get; set; }
        public DateTime Timestamp { get; set; }
        public string PostUrl { get; set; }

        //Following GraphQL Api

        public Bitmap Image { get; set; }

        public string ImagePath { get; set; }

        #region Constructor/Destructor
        public MyMitavanBriefcasePost()
        {

        }
        #endregion

        #region Methods
        /// <summary>
        /// Converts seconds since the Unix epoch to UTC clock time. DateTime drops the offset and
        /// returns Kind Unspecified; for example, 86400 gives midnight one day after the epoch.
        /// </summary>
        public static DateTime FromUnixTime(int unixTime)
        {
            return DateTimeOffset.FromUnixTimeSeconds(unixTime).DateTime;
        }

        /// <summary>
        /// Joins the non-empty names with one space. First name only or last name only gives that
        /// name alone with no stray space, and neither gives an empty string.
        /// </summary>
        public string Name()
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(this.FirstName))
                sb.Append(this.FirstName);

            if (!String.IsNullOrEmpty(this.FirstName) && !String.IsNullOrEmpty(this.LastName))
                sb.Append(" ");

            if (!String.IsNullOrEmpty(this.LastName))
                sb.Append(this.LastName);

            return sb.ToString();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Builds multi-line text with one label and value per line; the Name line shows the joined
        /// name followed by the Uid.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"Post: {this.IsPost}");
            sb.AppendLine($"Group: {this.GroupName}");
            sb.AppendLine($"Name: {this.Name()}, {this.Uid}");
            sb.AppendLine($"Title: {this.Title}");
            sb.AppendLine($"Text: {this.Text}");
            sb.AppendLine($"Timestamp: {this.Timestamp}");

            return sb.ToString();
        }
        #endregion
    }
#endregion
/// <summary>
/// Standalone property bag with no behaviour beyond its empty constructor; it shares no base type
/// with MyMitavanBriefcasePost.
/// </summary>
public class MyMitavanBriefcasePost2
    {
        #region Properties
        public int Id { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string Text { get; set; }
        public string Username { get; set; }
        public string CompanyName { get; set; }
        public string PostUrl { get; set; }
        public string UserPhoto { get; set; }
        public DateTime Date { get; set; }
        public string App { get; set; }
        public string Email { get; set; }
        #endregion
        #region Constructor/Destructor
        public MyMitavanBriefcasePost2()
        {

        }
        #endregion
    }
}
