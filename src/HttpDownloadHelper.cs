/*
 * Downloads a file over HTTP into a local cache folder with resume support, reporting progress and
 * outcome through static events. DownloadApkAsyn opens or creates the target file and asks the
 * server for the total size with a blocking request. It compares that size with the bytes already
 * on disk, then either reports success at once, resumes with a range request, restarts from zero
 * or fails. The response flows through RespCallback and a chain of ReadCallBack calls on
 * thread-pool threads. Each call appends one buffer to the shared FileStream and advances curSize.
 * A registered wait on autoResetEvent acts as an idle timer: every chunk signals it, and 60
 * seconds without one runs TimeoutCallback.
 */
#region 命名空间引用
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.IO;
#endregion
/// <summary>
/// 缓存文件请求状态
/// </summary>
public class RequestState
{
    /// <summary>
    /// Every BeginRead asks for at most this many bytes, so each ReadCallBack writes at most 2048
    /// bytes to disk; the RequestState is passed as AsyncState through both callbacks.
    /// </summary>
    public const int m_buffetSize = 2048; //缓存大小
    public byte[] m_buffer;
    public HttpWebRequest m_request;
    public HttpWebResponse m_response;
    public Stream m_streamResponse;

    public RequestState()
    {
        m_buffer = new byte[m_buffetSize];
        m_request = null;
        m_streamResponse = null;
    }
}

public class HttpDownloadHelper
{
    #region 变量
    /// <summary>
    /// Idle window in milliseconds for the registered wait: it fires only when no chunk arrives for
    /// this long, not when the whole download takes longer.
    /// </summary>
    const int DefaultTimeout = 60000; // 60 seconds timeout
    private static HttpDownloadHelper instance;
    //超时超时计数
    private AutoResetEvent autoResetEvent = new AutoResetEvent(false);
    /// <summary>
    /// Set in RespCallback; the end-of-stream, error and timeout paths unregister it so
    /// TimeoutCallback stops being scheduled.
    /// </summary>
    private RegisteredWaitHandle waitHandle = null;
    //保存文件流对象
    private FileStream fs = null;
    //错误描述
    private string errorDesp = string.Empty;
    /// <summary>
    /// Cache folder plus the last URL segment; DownloadApkAsyn sets it and ReadCallBack reopens it
    /// at end of stream to check the file exists and is not empty.
    /// </summary>
    private string fileFullName = string.Empty;
    //文件总大小
    private long totalSize = 0L;
    //当前文件大小
    private long curSize = 0L;
    #endregion

    #region 属性

    /// <summary>
    /// Created on first access and reused afterwards, so fs, curSize, totalSize and fileFullName
    /// carry over from one download to the next.
    /// </summary>
    public static HttpDownloadHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HttpDownloadHelper();
            }
            return instance;
        }
    }

    public delegate void NotifyFailed(string error);

    /// <summary>
    /// The events are static, so handlers attach to the class rather than to Instance; failure
    /// handlers receive a code string that differs per failing step.
    /// </summary>
    public static event NotifyFailed DownloadFailedEvent;

    public static event Action DownloadSuccessEvent;

    //更新包总大小
    public delegate void NotifySize(long size);
    /// <summary>
    /// DownloadPackageTotalSize fires once per download with the server size, while DownloadCurSize
    /// fires with the bytes on disk before the request and after each chunk, which together give
    /// progress.
    /// </summary>
    public static event NotifySize DownloadPackageTotalSize;

    public static event NotifySize DownloadCurSize;

    #endregion

    #region 公共方法
    /// <summary>
    /// 异步文件下载
    /// </summary>
    /// <param name="apkPath"> 文件URL </param>
    /// <param name="fileCache"> 文件保存路径 </param>

    public void DownloadApkAsyn(string apkPath, string fileCache)
    {
        Logger.Log("HttpDownloadHelper DownloadApkAsyn Thread Start");
        Logger.Log("HttpDownloadHelper CYBERPATH:" + apkPath);
        long existLen = 0;
        // Takes the text after the last '/', so a URL ending in /dir/game.apk gives game.apk;
        // without any '/' the index is -1 and the whole string is used. fileCache is joined by
        // plain concatenation, so it needs its own trailing separator.
        string serverFileName = apkPath.Substring(apkPath.LastIndexOf("/") + 1);
        Logger.Log("HttpDownloadHelper FILENAME:" + serverFileName);
        fileFullName = fileCache + serverFileName;
        Logger.Log("HttpDownloadHelper FULLNAME:" + fileFullName);

        RequestState state = new RequestState();

        try
        {
            //判断存放文件的目录是否存在
            if (!Directory.Exists(fileCache))
            {
                Directory.CreateDirectory(fileCache);
            }
            //判断是否存在文件
            if (File.Exists(fileFullName))
            {
                // The stream starts at position 0, so seeking by its length from Current puts it
                // at the end; that length becomes the resume offset.
                fs = File.OpenWrite(fileFullName);
                existLen = fs.Length;
                fs.Seek(existLen, SeekOrigin.Current);              //移动文件流中的当前指针 
            }

            else
            {
                // FileMode.Create gives an empty file, so the download starts from byte 0.
                fs = new FileStream(fileFullName, FileMode.Create);
                existLen = 0;
            }
        }

        catch (System.Exception ex)
        {
            // Failure here happens before any network step; the stream is closed and cleared
            // before the failure event is raised.
            if (fs != null)
            {
                fs.Close();
            }
            fs = null;
            Logger.Log("HttpDownloadHelper E:" + ex.ToString());
            errorDesp = "（0xFDFD）";
            if (DownloadFailedEvent != null)
            {
                DownloadFailedEvent(errorDesp);
            }
            return;
        }

        curSize = existLen;//当前文件大小
        if (DownloadCurSize != null)
        {
            DownloadCurSize(curSize);
        }

        // GetApkSize blocks the calling thread on its own request and yields 0 when that request
        // fails.
        totalSize = GetApkSize(apkPath);//获取更新包的总大小
        if (DownloadPackageTotalSize != null)
        {
            DownloadPackageTotalSize(totalSize);
        }

        try
        {
            //打开网络连接
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(apkPath);
            //设置续传的开始位置
            if (existLen >= 0 && existLen < totalSize)
            {
                // A partial file resumes: with 400 bytes on disk and a 1000-byte package, the
                // range header asks for bytes from 400 on, and ReadCallBack writes from curSize
                // 400.
                request.AddRange((int)existLen);
            }
            else if (existLen == totalSize && totalSize != 0)
            {
                // The file already matches the server size, so success is raised without opening a
                // response.
                if (DownloadSuccessEvent != null)
                {
                    DownloadSuccessEvent();
                }
                return;
            }
            else if (existLen > totalSize && totalSize != 0)
            {
                // A local file longer than the package is discarded: the stream is recreated empty
                // and the request goes out without a range, fetching the whole file.
                fs.Close();
                fs = new FileStream(fileFullName, FileMode.Create);
                existLen = 0;
                curSize = 0;
            }
            else
            {
                //网络错误或者服务器不支持断点续传
                errorDesp = "（0xFDF0）";
                // Reached whenever totalSize is 0, as when GetApkSize failed: with 0 bytes on disk
                // 0 < 0 is false and the other two branches need a nonzero size, so the download
                // is reported failed.
                if (DownloadFailedEvent != null)
                {
                    DownloadFailedEvent(errorDesp);
                }
                return;
            }
            state.m_request = request;
            //使用异步回调处理服务器响应请求
            Logger.Log("HttpDownloadHelper BeginGetResponse Start");
            // The response arrives on a thread-pool thread in RespCallback; the state object
            // carries the request there and later the response, stream and buffer.
            request.BeginGetResponse(new AsyncCallback(RespCallback), state);
            Logger.Log("HttpDownloadHelper BeginGetResponse End");
        }
        catch (System.Exception e)
        {
            if (fs != null)
            {
                fs.Close();
            }
            Logger.Log("HttpDownloadHelper E:" + e.ToString());
            errorDesp = "（0xFDFE）";
            if (DownloadFailedEvent != null)
            {
                DownloadFailedEvent(errorDesp);
            }
        }
    }
    #endregion

    #region 异步回调后续操作函数
    /// <summary>
    /// 服务器响应回调函数
    /// </summary>
    /// <param name="result"> 请求状态 </param>
    private void RespCallback(IAsyncResult result)
    {
        Logger.Log("HttpDownloadHelper RespCallback 0");
        RequestState myRequestState = null;
        try
        {
            //获取请求状态
            myRequestState = (RequestState)result.AsyncState;
            HttpWebRequest myResquest = myRequestState.m_request;
            //获取响应结果
            Logger.Log("HttpDownloadHelper RespCallback EndGetResponse");
            myRequestState.m_response = (HttpWebResponse)myResquest.EndGetResponse(result);

            Stream responseStream = myRequestState.m_response.GetResponseStream();
            myRequestState.m_streamResponse = responseStream;
            // With executeOnlyOnce false the wait is re-armed each time autoResetEvent is set, so
            // TimeoutCallback runs with timeout false after every chunk and with true only after
            // 60 seconds without one. It is registered before the first read, so the window covers
            // that read too.
            waitHandle = ThreadPool.RegisterWaitForSingleObject(autoResetEvent, TimeoutCallback, myRequestState, DefaultTimeout, false);
            //开始读取数据
            responseStream.BeginRead(myRequestState.m_buffer, 0, RequestState.m_buffetSize, new AsyncCallback(ReadCallBack), myRequestState);
        }
        catch (System.Exception e)
        {
            // On failure the response, stream, file and timer are released before the failure
            // event is raised.
            if (myRequestState.m_response != null)
            {
                myRequestState.m_response.Close();
            }
            if (myRequestState.m_streamResponse != null)
            {
                myRequestState.m_streamResponse.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
            if (waitHandle != null)
            {
                waitHandle.Unregister(autoResetEvent);
            }
            Logger.Log("HttpDownloadHelper E:" + e.ToString());
            errorDesp = "（0xFDFA）";
            if (DownloadFailedEvent != null)
            {
                DownloadFailedEvent(errorDesp);
            }
        }
    }

    /// <summary>
    /// 读取完成回调函数
    /// </summary>
    /// <param name="result"> 请求状态 </param>
    private void ReadCallBack(IAsyncResult result)
    {
        Logger.Log("HttpDownloadHelper ReadCallBack");
        RequestState myRequestState = null;
        try
        {
            //获取请求状态
            myRequestState = (RequestState)result.AsyncState;
            //获取响应流
            Stream responseStream = myRequestState.m_streamResponse;
            //获取读取的字节数
            int read = responseStream.EndRead(result);
            Logger.Log("HttpDownloadHelper read size =" + read);

            if (read > 0)
            {
                // Signalling first restarts the idle window as soon as a chunk has arrived, before
                // the disk write.
                autoResetEvent.Set();
                // Seeking to curSize from the start places each chunk right after the bytes
                // already counted, and curSize then takes the file length: 400 + 2048 gives 2448.
                fs.Seek(curSize, SeekOrigin.Begin);
                fs.Write(myRequestState.m_buffer, 0, read);
                fs.Flush();
                curSize = fs.Length;
                if (DownloadCurSize != null)
                {
                    DownloadCurSize(curSize);
                }
                // The next read is started from inside this callback, so the chain continues until
                // EndRead returns 0 or throws.
                responseStream.BeginRead(myRequestState.m_buffer, 0, RequestState.m_buffetSize, new AsyncCallback(ReadCallBack), myRequestState);
            }
            else
            {
                // Zero bytes means end of stream: the handles and the timer are released before
                // the result is judged.
                if (fs != null)
                {
                    fs.Close();
                }
                if (myRequestState.m_response != null)
                {
                    myRequestState.m_response.Close();
                }
                if (myRequestState.m_streamResponse != null)
                {
                    myRequestState.m_streamResponse.Close();
                }
                waitHandle.Unregister(autoResetEvent);
                if (File.Exists(fileFullName))
                {
                    // The file is reopened only to check that it exists with a nonzero length;
                    // either failure reports the same code as a size mismatch.
                    fs = File.OpenWrite(fileFullName);
                    if (fs.Length <= 0)
                    {
                        if (fs != null)
                        {
                            fs.Close();
                        }
                        if (DownloadFailedEvent != null)
                        {
                            DownloadFailedEvent("（0xFDFF）");
                        }
                        return;
                    }
                }
                else
                {
                    if (DownloadFailedEvent != null)
                    {
                        DownloadFailedEvent("（0xFDFF）");
                    }
                    return;
                }
                if (fs != null)
                {
                    fs.Close();
                }
                // Success needs the bytes on disk to equal the size fetched up front. A 1000-byte
                // package that stops at 900 bytes is reported as failed, and the partial file
                // stays on disk for the next resume.
                if (curSize == totalSize && totalSize != 0)
                {
                    if (DownloadSuccessEvent != null)
                    {
                        DownloadSuccessEvent();
                    }
                }
                else
                {
                    errorDesp = "（0xFDFF）";
                    if (DownloadFailedEvent != null)
                    {
                        DownloadFailedEvent(errorDesp);
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            if (fs != null)
            {
                fs.Close();
            }
            if (myRequestState.m_response != null)
            {
                myRequestState.m_response.Close();
            }
            if (myRequestState.m_streamResponse != null)
            {
                myRequestState.m_streamResponse.Close();
            }
            waitHandle.Unregister(autoResetEvent);
            Logger.Log("HttpDownloadHelper E:" + e.ToString());
            errorDesp = "（0xFDFB）";
            if (DownloadFailedEvent != null)
            {
                DownloadFailedEvent(errorDesp);
            }
        }
    }

    private void TimeoutCallback(object state, bool timeout)
    {
        // This callback also runs after every signal; only a real timeout closes the response,
        // unregisters the wait and raises a failure carrying a text message instead of a code.
        if (timeout)
        {
            RequestState req = state as RequestState;
            if (req != null && req.m_response != null)
            {
                req.m_response.Close();
            }
            waitHandle.Unregister(autoResetEvent);
            if (DownloadFailedEvent != null)
            {
                DownloadFailedEvent("（超时了）");
            }
        }
    }
    #endregion

    # region 私有方法
    /// <summary>
    /// 获取更新包apk大小
    /// </summary>
    /// <param name="url"> 更新包URL </param>
    /// <returns> 更新包大小 </returns>
    private long GetApkSize(string url)
    {
        // The request asks for a range from byte 0, so either a partial or a full reply reports
        // the whole body length in ContentLength. Any exception gives 0, and finally closes the
        // response and aborts the request so the probe holds no connection.
        long length = 0;
        HttpWebRequest request = null;
        HttpWebResponse response = null;
        try
        {
            request = (HttpWebRequest)HttpWebRequest.Create(url);
            //更新包总大小
            request.AddRange(0);
            //响应
            response = (HttpWebResponse)request.GetResponse();
            length = response.ContentLength;
        }
        catch (System.Exception)
        {
            length = 0;
        }
        finally
        {
            if (response != null)
                response.Close();
            if (request != null)
                request.Abort();
            request = null;
            response = null;
        }
        return length;
    }
    #endregion
}
