
/*
 * Sets out a resource manager that is started with a config and a callback object, which receives
 * the init result, init progress by stage, and per-task download results and progress.
 */
namespace Apollo
{
    namespace Puffer
    {
        public enum PufferInitStage
        {
            PIS_Start,
            PIS_DownloadEifs,
            PIS_UpdateFileList,
        };

        public interface IPufferCallBack
        {
            void OnInitReturn(bool isSuccess, uint errorCode);
            void OnInitProgress(PufferInitStage stage, uint nowSize, uint totalSize);
            void OnDownloadReturn(ulong taskId, uint fileid, bool isSuccess, uint errorCode);
            void OnDownloadProgress(ulong taskId, ulong nowSize, ulong totalSize);
        }

        public interface IPufferMgrInterface
        {
            /// <summary>
            /// The callback passed here receives the init result and progress, and download results
            /// and progress.
            /// </summary>
            bool InitResManager(PufferConfig config, IPufferCallBack cb);
            void UnInitResManager();
            // 用于丢失应用主线程运行权限时继续回调。
            void Update();
            /// <summary>
            /// File paths map to numeric file ids, which the later calls take.
            /// </summary>
            uint GetFileId(string filePath);
            bool IsFileReady(uint fileId);
            uint GetFileSizeCompressed(uint fileId);
            /// <summary>
            /// The returned task id matches the taskId in download callbacks and is the argument to
            /// RemoveTask.
            /// </summary>
            ulong DownloadFile(uint fileId, bool forceDownload, uint priority);
            bool RemoveTask(ulong taskId);
            uint GetLastError();
        }
    }
}
