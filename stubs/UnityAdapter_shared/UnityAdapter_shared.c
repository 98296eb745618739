/* Stand-in for the native SDK "UnityAdapter_shared": its three entry points hand on to the managed
   stand-in of the SDK and the game server (Server.cs), which registers itself through
   RegisterServer when the game assembly loads. */
typedef void (*callback_fn)(int len, int cmdId, void *data);
static void (*init_fn)(callback_fn callback, void *data);
static int (*update_fn)(float dt);
static int (*send_fn)(int len, void *data);

void RegisterServer(void *init, void *update, void *send)
{
    init_fn = init;
    update_fn = update;
    send_fn = send;
}

void InitCallBackFunc(callback_fn callback, void *data) { init_fn(callback, data); }
int UpdateFrame(float dt) { return update_fn(dt); }
int OnRenviNor(int len, void *data) { return send_fn(len, data); }
