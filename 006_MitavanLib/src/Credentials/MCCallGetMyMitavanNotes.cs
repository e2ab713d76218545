/*
 * Requests "GetMyMitavanNotes" through the MCWebServiceRequest base and, once the response text is
 * in ResponseXml, parses it into a notification count, an update time and a list of posts.
 * afterResponseLoaded deserializes the XML into MethodResponse and walks each param's struct
 * members by name. The "latestactivity" array is turned into MyMitavanBriefcasePost objects, and
 * only items flagged as posts are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials
{
    class MCCallGetMyMitavanNotes : MCWebServiceRequest
    {
        public int TotalNotifications { get; set; }
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// Stays null unless the response contains a "latestactivity" member.
        /// </summary>
        public List<MyMitavanBriefcasePost> Posts { get; set; }

        public MCCallGetMyMitavanNotes() : base("GetMyMitavanNotes") { }

        public bool afterResponseLoaded()
        {
            // Reads ResponseXml, so the response must be loaded before this is called; a null
            // ResponseXml makes the StringReader constructor throw.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(MethodResponse));
            using (StringReader reader = new StringReader(this.ResponseXml))
            {
                MethodResponse response = (MethodResponse)serializer.Deserialize(reader);
                foreach (Param param in response.Params)
                {
                    foreach (Member member in param.Value.Struct.Members)
                    {
                        if (member.Name == "totalnotifications")
                        {
                            // GetValueOrDefault turns a missing integer into 0 rather than
                            // throwing.
                            TotalNotifications = member.Value.IntegerValue.GetValueOrDefault();
                        }
                        else if (member.Name == "time")
                        {
                            UpdateTime = MyMitavanBriefcasePost.FromUnixTime(member.Value.IntegerValue.GetValueOrDefault());
                        }
                        else if (member.Name == "latestactivity")
                        {
                            // The list is created anew each time this member is met, so a later
                            // "latestactivity" member replaces an earlier one.
                            Posts = new List<MyMitavanBriefcasePost>();
                            foreach (Value post in member.Value.ArrayValue.Data)
                            {
                                MyMitavanBriefcasePost thispost = new MyMitavanBriefcasePost();
                                foreach (Member postmember in post.Struct.Members)
                                {
                                    if (postmember.Name == "title")
                                    {
                                        thispost.Title = postmember.Value.StringValue;
                                    }
                                    else if (postmember.Name == "text")
                                    {
                                        thispost.Text = postmember.Value.StringValue;
                                    }
                                    else if (postmember.Name == "comment") continue;
                                    else if (postmember.Name == "comment_lastname") continue;
                                    else if (postmember.Name == "firstname")
                                    {
                                        thispost.FirstName = postmember.Value.StringValue;
                                    }
                                    else if (postmember.Name == "lastname")
                                    {
                                        thispost.LastName = postmember.Value.StringValue;
                                    }
                                    else if (postmember.Name == "nid") continue;
                                    else if (postmember.Name == "is_edited") continue;
                                    else if (postmember.Name == "comment_uid") continue;
                                    else if (postmember.Name == "comment_firstname") continue;
                                    else if (postmember.Name == "uid")
                                    {
                                        thispost.Uid = postmember.Value.IntegerValue.GetValueOrDefault();
                                    }
                                    else if (postmember.Name == "post_url")
                                    {
                                        thispost.PostUrl = postmember.Value.StringValue;
                                    }
                                    else if (postmember.Name == "groupname")
                                    {
                                        thispost.GroupName = postmember.Value.StringValue;
                                    }
                                    else if (postmember.Name == "is_post")
                                    {
                                        // Convert.ToBoolean maps any nonzero integer to true and 0
                                        // to false.
                                        thispost.IsPost = Convert.ToBoolean(postmember.Value.IntegerValue.GetValueOrDefault());
                                    }
                                    else if (postmember.Name == "gid") continue;
                                    else if (postmember.Name == "timestamp")
                                    {
                                        thispost.Timestamp = MyMitavanBriefcasePost.FromUnixTime(postmember.Value.IntegerValue.GetValueOrDefault());
                                    }
                                }
                                // An item without "is_post" keeps the default false and is
                                // dropped. Example: items with is_post 1, 0 and missing give a
                                // list with one post.
                                if (thispost.IsPost)
                                {
                                    Posts.Add(thispost);
                                }
                            }
                        }
                    }
                }
            }
            // Always returns true once parsing finishes; deserialization or format errors
            // propagate as exceptions instead of returning false.
            return true;
        }
    }
}
