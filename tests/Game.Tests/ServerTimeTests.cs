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
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void AnswerGivesTheTimeThenOneSecondMoreEachSecond()
    {
        new Play(1);
        string prefix = "http://127.0.0.1:" + FreePort() + "/";
        using HttpListener server = new HttpListener();
        server.Prefixes.Add(prefix);
        server.Start();
        server.BeginGetContext(result =>
        {
            HttpListenerContext context = server.EndGetContext(result);
            byte[] body = Encoding.ASCII.GetBytes("3725");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }, null);

        long initTime = 0;
        List<long> updates = new List<long>();
        VSServerTime.instance.url = prefix;
        VSServerTime.instance.init((result, time) => initTime = time, time => updates.Add(time));
        Assert.True(VSServerTime.instance.isInit);
        RunFramesUntil(() => initTime != 0);
        Assert.Equal(3725, initTime);
        for (int i = 0; i < 61; i++)
        {
            Engine.RunFrame();
        }
        Assert.Contains(3726L, updates);
    }

    [Fact]
    public void NoServerGivesTheFailureValueAndNoCallbackStartsNothing()
    {
        new Play(1);
        VSServerTime.instance.init(null, time => { });
        Assert.False(VSServerTime.instance.isInit);

        VSSTResult answer = VSSTResult.VSSTResultProgress;
        long initTime = 0;
        VSServerTime.instance.url = "http://127.0.0.1:" + FreePort() + "/";
        VSServerTime.instance.init((result, time) => { answer = result; initTime = time; }, time => { });
        RunFramesUntil(() => answer != VSSTResult.VSSTResultProgress);
        Assert.Equal(VSSTResult.VSSTResultFailure, answer);
        Assert.Equal(VSServerTime.kNoConnectionToServerTime, initTime);
    }

    [Fact]
    public void TimeIsWrittenAsHoursMinutesSeconds()
    {
        Assert.Equal("01:02:05", VSServerTime.intTimeToString(3725));
        Assert.Equal("25:00:00", VSServerTime.intTimeToString(90000));
    }
}
