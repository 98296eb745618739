/*
 * Turns a comma-separated descriptor of key=value entries into an image URL and a Link, and
 * carries out a Link's jump. Recognised keys are image, link, jumpType, webType and noSign, plus a
 * bare entry that begins with "http". OnJumpAction sends the link to the activity center, to
 * sharing or to the notice page, depending on jumpType.
 */
using System;
using UnityEngine;
using ValviDor;
using Apollo;

namespace ValviDor 
{
    /// <summary>
    /// 遍历单个跳转链接解析跳转链接中类型和参数数据
    /// </summary>
    public class JumpLinkController : MonoBehaviour
    {
        public static void AnalysisJumpDescribe(string describe,out string imageUrl,out Link link)
        {
            imageUrl = null; // 图片URL
            // Link is never null on return, even for empty input; fields with no entry keep their
            // defaults.
            link = new Link();

            if (string.IsNullOrEmpty(describe))
            {
                Logger.Log("[AnalysisJumpDescribe] describe is invalid.");
                return;
            }

            Logger.Log("[AnalysisImageDesc] describe = " + describe.ToString());

            // Example: "image=pic,link=page,jumpType=1,noSign=1" gives imageUrl "pic", url "page",
            // jumpType 1 and noSign true. A value that itself contains a comma is split apart.
            string[] params_array = describe.Split(',');

            for (int i = 0; i < params_array.Length; i++)
            {
                string left = string.Empty;
                string right = string.Empty;

                int pos = params_array[i].IndexOf('=');

                if (pos != -1)
                {
                    left = params_array[i].Substring(0, pos);
                    right = params_array[i].Substring(pos + 1);
                }

                // Matching uses the prefix of the whole entry, so a later entry with the same key
                // overwrites an earlier one.
                if (params_array[i].StartsWith("image="))
                {
                    imageUrl = right;
                }
                else if (params_array[i].StartsWith("link="))
                {
                    link.url = right;
                }
                else if (params_array[i].StartsWith("jumpType="))
                {
                    int result = 0;

                    // A value that is not an integer leaves the field unchanged.
                    if (int.TryParse(right, out result))
                    {
                        link.jumpType = result;
                    }
                }
                else if (params_array[i].StartsWith("webType="))
                {
                    int result = 0;

                    if (int.TryParse(right, out result))
                    {
                        link.webType = result;
                    }
                }
                else if (params_array[i].StartsWith("noSign="))
                {
                    int result = 0;

                    if (int.TryParse(right, out result))
                    {
                        if (result == 1)
                        {
                            link.noSign = true;
                        }
                    }
                }
                else if (params_array[i].StartsWith("http"))
                {
                    // The whole entry becomes the URL, including any '=' and query it contains.
                    link.url = params_array[i];
                }
            }
        }

        public static void OnJumpAction(Link link, System.Action gotoClearNotice = null)
        {
            if (link == null || string.IsNullOrEmpty(link.url))
            {
                Logger.Log("OnJumpAction link invalid!");
                return;
            }

            //JumpType 	1-游戏内部跳转 3-分享链接 其他-公告跳转
            Logger.Log("OnJumpAction JumpType = " + link.jumpType + ", link.url = " + link.url);

            if (link.jumpType == 1)
            {
                ActivityCenter.ShowActivityCenterUrl(link.url);
            }
            else if (link.jumpType == 3)
            {
                ActivityCenter.SendShareUrl(link.url);
            }
            else
            {
                NoticeGotoController.Instance.Init(link.url);

                // A missing callback is replaced with a no-op, so this path never passes null.
                NoticeGotoController.Instance.GotoClearNotice = gotoClearNotice != null ? gotoClearNotice : () => { };

                NoticeGotoController.Instance.Show();
            }
        }
    }

    /// <summary>
    /// 自定义一个图文触发数据结构
    /// </summary>
    public class Link
    {
        /// <summary>
        /// The parser sets url, webType, noSign and jumpType, but never webWidth or webHeight.
        /// </summary>
        public string url;
        public int webType;
        public bool noSign;
        public int jumpType;
        public int webWidth;
        public int webHeight;
    }
}
