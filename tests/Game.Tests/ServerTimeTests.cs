/*
 * Checks VSServerTime against a local HTTP listener that answers a single request. Serve points
 * the class's url at that listener, and RunFramesUntil runs frames until the asynchronous request
 * completes. The tests cover a numeric answer followed by per-second updates, and the failure
 * value when there is no server or the body is not a number. A last test covers how seconds are
 * formatted.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTimeTests
{
    static int FreePort()
    {
        // Binding to port 0 makes the system choose an unused port, which is then released for the
        // listener.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void RunFramesUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.RunFrame();
            // The request finishes on another thread, so the short sleep gives it time; 500 frames
            // is the cap.
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// A server on this machine that answers one GET with this body; VSServerTime is pointed at it.
    /// </summary>
    static HttpListener Serve(string answer)
    {
        string prefix = "http://127.0.0.1:" + FreePort() + "/";
        HttpListener server = new HttpListener();
        server.Prefixes.Add(prefix);
        server.Start();
        // Only one context is accepted, so the listener answers one GET and no more.
        server.BeginGetContext(result =>
        {
            HttpListenerContext context = server.EndGetContext(result);
            byte[] body = Encoding.ASCII.GetBytes(answer);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }, null);
        VSServerTime.instance.url = prefix;
        return server;
    }

    [Fact]
    public void AnswerGivesTheTimeThenOneSecondMoreEachSecond()
    {
        new Play(1);
        using HttpListener server = Serve("3725");

        long initTime = 0;
        List<long> updates = new List<long>();
        VSServerTime.instance.init((result, time) => initTime = time, time => updates.Add(time));
        // isInit is already set right after init, before any answer arrives.
        Assert.True(VSServerTime.instance.isInit);
        RunFramesUntil(() => initTime != 0);
        Assert.Equal(3725, initTime);
        for (int i = 0; i < 61; i++)
        {
            Engine.RunFrame();
        }
        // One more second after the answer yields an update of 3725 + 1.
        Assert.Contains(3726L, updates);
    }

    [Fact]
    public void NoServerOrNoNumberGivesTheFailureValueAndNoCallbackStartsNothing()
    {
        new Play(1);
        // Without an init callback, init does not start and isInit stays false.
        VSServerTime.instance.init(null, time => { });
        Assert.False(VSServerTime.instance.isInit);

        VSSTResult answer = VSSTResult.VSSTResultProgress;
        long initTime = 0;
        // Nothing listens on this fresh port, so the request fails and the callback gets
        // kNoConnectionToServerTime.
        VSServerTime.instance.url = "http://127.0.0.1:" + FreePort() + "/";
        VSServerTime.instance.init((result, time) => { answer = result; initTime = time; }, time => { });
        RunFramesUntil(() => answer != VSSTResult.VSSTResultProgress);
        Assert.Equal(VSSTResult.VSSTResultFailure, answer);
        Assert.Equal(VSServerTime.kNoConnectionToServerTime, initTime);

        answer = VSSTResult.VSSTResultProgress;
        using HttpListener server = Serve("");
        VSServerTime.instance.init((result, time) => { answer = result; initTime = time; }, time => { });
        RunFramesUntil(() => answer != VSSTResult.VSSTResultProgress);
        Assert.Equal(VSSTResult.VSSTResultFailure, answer);
    }

    [Fact]
    public void TimeIsWrittenAsHoursMinutesSeconds()
    {
        // 3725 s is 1 h, 2 min and 5 s.
        Assert.Equal("01:02:05", VSServerTime.intTimeToString(3725));
        // Hours do not wrap at 24: 90000 s gives 25.
        Assert.Equal("25:00:00", VSServerTime.intTimeToString(90000));
    }
}
