// Stand-in for the native SDK "UnityAdapter_shared" and the game server behind it (not the real
// ones): UnityAdapter_shared.c hands its three entry points to this class. Each U2T struct is read
// by its first field cmdId and given to the method marked [On(cmdId)]; the T2U structs it Sends
// reach the client through the stored callback during the next UpdateFrame. A small state stands
// for the server's records. Replies live in partial files beside this one (README.md).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityAdapterShared
{
    public static partial class Server
    {
        public partial class Player
        {
            public uint Uin;
            public string OpenId;
            public string Nick;
            long beans;
            // The player's beans; a change of the signed-in player's is pushed to the client: in a
            // room the new balance, out of one that the money changed (1), and the client asks for it.
            public long Beans
            {
                get { return beans; }
                set
                {
                    RenviNor.T2UMsgChangeMoney money = new RenviNor.T2UMsgChangeMoney();
                    money.playerId = (int)Uin;
                    money.tableId = 1;
                    money.moneyChangeValue = value - beans;
                    money.moneyCurValue = beans = value;
                    if (this == Self && money.moneyChangeValue != 0 && Entered != null)
                    {
                        Send(RenviNor.TSDKToUnity.NotifyChangeMoney, money);
                    }
                    else if (this == Self && money.moneyChangeValue != 0)
                    {
                        Send(RenviNor.TSDKToUnity.RspMessageChange, new RenviNor.T2UMsgMessageChange { messageType = 1 });
                    }
                }
            }
            public long Diamonds;
            public int GameCount;
            int charm, charmToday;
            DateTime charmDay;
            // The player's charm; what of it came today is kept beside it.
            public int Charm
            {
                get { return charm; }
                set
                {
                    if (charmDay != DateTime.Today)
                    {
                        charmDay = DateTime.Today;
                        charmToday = 0;
                    }
                    charmToday += value - charm;
                    charm = value;
                }
            }
            public int CharmToday { get { return charmDay == DateTime.Today ? charmToday : 0; } }
            // the days the player signed in on
            public HashSet<DateTime> LoginDays = new HashSet<DateTime>();
            // hands won
            public int Wins;
            // The scene skin in use, as "skinID&flag"; empty until the client sets one.
            public string Skin = string.Empty;
            public Dictionary<int, int> Items = new Dictionary<int, int>();
            Day today = new Day();
            // What the player did today, which starts anew on a new day.
            public Day Today
            {
                get
                {
                    if (today.Date != DateTime.Today)
                    {
                        today = new Day();
                    }
                    return today;
                }
            }
        }

        // A player's day: the hands played and won and the shares made (the daily missions count
        // them), the missions whose award was taken, the chances left (gifts of beans, claims of
        // friend mail, recalls) and the friends given beans.
        public class Day
        {
            public DateTime Date = DateTime.Today;
            public int Games;
            public int Wins;
            public int Shares;
            public HashSet<int> MissionsAwarded = new HashSet<int>();
            public int PresentsLeft = 5;
            public int FriendMailChances = 3;
            public int RecallsLeft = 3;
            public List<uint> BeansGiven = new List<uint>();
        }

        public partial class Mail
        {
            public int Id;
            public string Title;
            public string Text;
            public bool Read;
        }

        public partial class Room
        {
            public const int Seats = 4;
            public uint SceneId;
            public short ServerId;
            public short RoomId;
        }

        // The item ids of beans and diamonds, as the client names them (item.xml.243).
        public const int BeanItem = 40000001;
        public const int DiamondItem = 40000010;

        // The server's records: the player logged in (whose own records the lists answer from),
        // and the rooms.
        public static Player Self = new Player();
        public static List<Room> Rooms = new List<Room>();

        [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
        public class OnAttribute : Attribute
        {
            public readonly int CmdId;
            public OnAttribute(RenviNor.UnityToTSDK cmdId) { CmdId = (int)cmdId; }
        }

        // Marks a method that answers a CGI request whose URL holds Path and that comes with the
        // request id Request; it takes (string url, string body), returns the JSON body, and the
        // reply goes out as Response.
        [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
        public class CgiAttribute : Attribute
        {
            public readonly string Path;
            public readonly int Request;
            public readonly RenviNor.TSDKToUnity Response;
            public MethodInfo Method;
            public CgiAttribute(string path, RenviNor.UnityToTSDK request, RenviNor.TSDKToUnity response)
            {
                Path = path;
                Request = (int)request;
                Response = response;
            }
        }

        static readonly List<CgiAttribute> cgis = new List<CgiAttribute>();
        static readonly Dictionary<int, MethodInfo> handlers = new Dictionary<int, MethodInfo>();
        static readonly Queue<KeyValuePair<int, byte[]>> replies = new Queue<KeyValuePair<int, byte[]>>();
        static IntPtr callback;

        [DllImport("UnityAdapter_shared", CallingConvention = CallingConvention.Cdecl)]
        static extern void RegisterServer(IntPtr init, IntPtr update, IntPtr send);

        [ModuleInitializer]
        internal static unsafe void Register()
        {
            foreach (MethodInfo method in typeof(Server).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (OnAttribute on in method.GetCustomAttributes<OnAttribute>())
                {
                    handlers[on.CmdId] = method;
                }
                foreach (CgiAttribute cgi in method.GetCustomAttributes<CgiAttribute>())
                {
                    cgi.Method = method;
                    cgis.Add(cgi);
                    handlers[cgi.Request] = typeof(Server).GetMethod("Cgi", BindingFlags.Static | BindingFlags.NonPublic);
                }
            }
            RegisterServer((IntPtr)(delegate* unmanaged[Cdecl]<IntPtr, IntPtr, void>)&InitCallBackFunc,
                (IntPtr)(delegate* unmanaged[Cdecl]<float, int>)&UpdateFrame,
                (IntPtr)(delegate* unmanaged[Cdecl]<int, IntPtr, int>)&OnRenviNor);
        }

        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
        static void InitCallBackFunc(IntPtr func, IntPtr data)
        {
            callback = func;
            replies.Clear();
            // A client that starts anew holds no seat at a table, in no room.
            LeaveFriendRoom();
            table = null;
            Entered = null;
            subscribed = signedInWithFriends = SignedOut = false;
        }

        // Delivers the replies queued before this frame; those they cause go out next frame.
        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
        static unsafe int UpdateFrame(float dt)
        {
            if (!Offline)
            {
                TableTick(dt);
                DownloadTick(dt);
            }
            else
                OfflineTick(dt);
            for (int count = replies.Count; count > 0 && callback != IntPtr.Zero; count--)
            {
                KeyValuePair<int, byte[]> reply = replies.Dequeue();
                fixed (byte* data = reply.Value)
                {
                    ((delegate* unmanaged[Cdecl]<int, int, IntPtr, void>)callback)(reply.Value.Length, reply.Key, (IntPtr)data);
                }
            }
            return 0;
        }

        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
        static int OnRenviNor(int len, IntPtr data)
        {
            int cmdId = Marshal.ReadInt32(data);
            MethodInfo method;
            // the client's log lines stay with the SDK, on the device; a config download ends
            if (Offline && cmdId != (int)RenviNor.UnityToTSDK.LogMessage && cmdId != (int)RenviNor.UnityToTSDK.DownloadCfgIni)
            {
                Console.WriteLine("UnityAdapter_shared: no network, U2T " + cmdId + " lost");
                OfflineTick(0f, cmdId);
                return 0;
            }
            if (SignedOut && !SdkOwn.Contains(cmdId))
            {
                Console.WriteLine("UnityAdapter_shared: signed out, U2T " + cmdId + " lost");
                return 0;
            }
            if (!handlers.TryGetValue(cmdId, out method))
            {
                Console.WriteLine("UnityAdapter_shared: no reply to U2T " + cmdId);
                return 0;
            }
            try
            {
                Type type = method.GetParameters()[0].ParameterType;
                method.Invoke(null, new object[] { Marshal.PtrToStructure(data, type) });
            }
            catch (Exception e)
            {
                Console.WriteLine("UnityAdapter_shared: U2T " + cmdId + ": " + (e.InnerException ?? e));
            }
            return 0;
        }

        // A CGI request: the method marked for its URL and request id answers with result 200.
        static void Cgi(RenviNor.U2TRequestCgi message)
        {
            string url = Text(message.url);
            CgiAttribute cgi = cgis.Find(c => c.Request == message.cmdId && url.Contains(c.Path));
            if (cgi == null)
            {
                Console.WriteLine("UnityAdapter_shared: no reply to CGI " + url);
                return;
            }
            string json = (string)cgi.Method.Invoke(null, new object[] { url, Text(message.body) });
            RenviNor.T2UResponseCgi response = new RenviNor.T2UResponseCgi();
            response.result = 200;
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            response.serverTime = Bytes(time, 32);
            response.serverTimeLength = time.Length;
            response.data = Bytes(json, 40000);
            Send(cgi.Response, response);
            RenviNor.T2USyncSvrTime sync = new RenviNor.T2USyncSvrTime();
            sync.nSvrTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Send(RenviNor.TSDKToUnity.OnNotifySyncSvrTime, sync);
        }

        // Queues a T2U struct for the client; it arrives during the next UpdateFrame.
        public static void Send<T>(RenviNor.TSDKToUnity cmdId, T message) where T : struct
        {
            byte[] data = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle pin = GCHandle.Alloc(data, GCHandleType.Pinned);
            Marshal.StructureToPtr(message, pin.AddrOfPinnedObject(), false);
            pin.Free();
            replies.Enqueue(new KeyValuePair<int, byte[]>((int)cmdId, data));
        }

        // Queues a T2U reply that carries no struct.
        public static void Send(RenviNor.TSDKToUnity cmdId)
        {
            replies.Enqueue(new KeyValuePair<int, byte[]>((int)cmdId, new byte[0]));
        }

        // A zero-ended UTF-8 field of the given size, as the structs carry strings.
        public static byte[] Bytes(string text, int size)
        {
            byte[] field = new byte[size];
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            Array.Copy(bytes, field, Math.Min(bytes.Length, size - 1));
            return field;
        }

        public static string Text(byte[] field)
        {
            if (field == null)
            {
                return string.Empty;
            }
            int len = Array.IndexOf(field, (byte)0);
            return Encoding.UTF8.GetString(field, 0, len < 0 ? field.Length : len);
        }
    }
}
