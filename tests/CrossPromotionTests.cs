using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The promo server on loopback: an index page, the list (or a 404), and the icons.</summary>
sealed class PromoServer : IDisposable
{
    /// <summary>
    /// Only this path gets the list. With serveList false the same body still goes out, but with
    /// status 404, which the WWW stub reports as an error.
    /// </summary>
    public const string ListPath = "/content/LiveWallpapersAndBackgrounds/cross_promotion_hidden_objects.xml";
    /// <summary>
    /// Every .png request is answered with these bytes, and the online test compares the texture's
    /// bytes to them.
    /// </summary>
    public static readonly byte[] Icon = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
    readonly HttpListener listener = new HttpListener();
    public readonly int port;
    public bool serveList = true;
    public TimeSpan iconDelay = TimeSpan.Zero;

    public PromoServer()
    {
        port = FreePort();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(Serve);
        // This is process-wide: every WWW created afterwards resolves these two hosts to this
        // listener, so the server has to exist before the scene starts its requests.
        Environment.SetEnvironmentVariable("WWW_HOSTS", $"www.google.com=127.0.0.1:{port},promo.example=127.0.0.1:{port}");
    }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Builds two games, and only the second title carries both languages: List("Served") gives
    /// "Served eng" and "Served fra", the texts the online theory expects.
    /// </summary>
    public static string List(string title) =>
        $"<promo><game gameIconLink=\"http://promo.example/one.png\" packageName=\"org.test.one\"><gameTitle eng=\"One\" /></game>" +
        $"<game gameIconLink=\"http://promo.example/two.png\" packageName=\"org.test.two\"><gameTitle eng=\"{title} eng\" fra=\"{title} fra\" /></game></promo>";

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            // Each request runs on its own task, so a delayed icon does not hold up the list or
            // later requests.
            _ = Task.Run(async () =>
            {
                var path = context.Request.Url.AbsolutePath;
                byte[] body = Encoding.UTF8.GetBytes("online");
                if (path == ListPath)
                {
                    body = Encoding.UTF8.GetBytes(List("Served"));
                    if (!serveList)
                        context.Response.StatusCode = 404;
                }
                else if (path.EndsWith(".png"))
                {
                    await Task.Delay(iconDelay);
                    body = Icon;
                }
                try { await context.Response.OutputStream.WriteAsync(body); context.Response.Close(); }
                catch (Exception) { }
            });
        }
    }

    public void Dispose() => listener.Close();
}

public class CrossPromotionTests
{
    /// <summary>
    /// Steps one frame at a time, adding Engine.frameTime to t, until the condition holds or the
    /// given seconds of engine time pass. On timeout it returns quietly and the assert that follows
    /// reports the failure.
    /// </summary>
    static void WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Engine.frameTime)
            Engine.Step();
    }

    static int PanelState(MenuScene scene) => scene.crossPromoPanel.GetCurrentAnimatorStateInfo(0).fullPathHash;
    static readonly int CrossPromotionState = Animator.StringToHash("Base Layer.CrosPromotion");

    // Online: the served list's second entry shows, in the chosen language, and OpenLink opens its
    // store page; an unknown language gives English.
    [Theory]
    [InlineData("_fra", "Served fra")]
    [InlineData("_xyz", "Served eng")]
    public void OnlineShowsTheServedSecondEntry(string language, string title)
    {
        using var server = new PromoServer();
        var scene = new MenuScene(language);
        WaitFor(() => scene.crossPromotion.appImage.texture != null, 3);
        Assert.Equal(title, scene.crossPromotion.appNameText.text);
        Assert.Equal(PromoServer.Icon, ((Texture2D)scene.crossPromotion.appImage.texture).bytes);
        Assert.True(scene.crossPromotion.appImage.gameObject.activeSelf);
        WaitFor(() => PanelState(scene) == CrossPromotionState, 2);
        Assert.Equal(CrossPromotionState, PanelState(scene));

        scene.Send("CrossPromotion", "OpenLink");
        Assert.Equal("market://details?id=org.test.two", Application.lastOpenedURL);
    }

    // Online, but the list download fails: the bundled list's second entry shows.
    [Fact]
    public void FailedListDownloadFallsBackToTheBundledList()
    {
        using var server = new PromoServer { serveList = false };
        var scene = new MenuScene();
        WaitFor(() => scene.crossPromotion.appImage.texture != null, 3);
        Assert.Equal("Second game (eng)", scene.crossPromotion.appNameText.text);
        scene.Send("CrossPromotion", "OpenLink");
        Assert.Equal("market://details?id=com.example.hiddenobjects.game2", Application.lastOpenedURL);
    }

    // Offline: the promo objects hide, and the panel plays once the logo animation has played.
    [Fact]
    public void OfflineHidesThePromoAndPlaysThePanelAfterTheLogo()
    {
        Environment.SetEnvironmentVariable("WWW_HOSTS", $"www.google.com=127.0.0.1:{PromoServer.FreePort()},promo.example=127.0.0.1:9");
        var scene = new MenuScene();
        WaitFor(() => !scene.crossPromotion.appImage.gameObject.activeSelf, 2);
        Assert.False(scene.crossPromotion.appNameText.gameObject.activeSelf);
        Assert.True(Time.time < 0.9f);
        Assert.NotEqual(CrossPromotionState, PanelState(scene));
        WaitFor(() => PanelState(scene) == CrossPromotionState, 2);
        Assert.True(scene.logo.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1);
        Assert.Equal(CrossPromotionState, PanelState(scene));
    }

    // Online, but no icon within about four seconds: the promo objects hide and the panel plays.
    [Fact]
    public void IconTimeoutHidesThePromoAndPlaysThePanel()
    {
        // The 8 s icon delay outlasts both waits: at 3.5 s the promo still shows, and by 4.5 s it
        // has hidden with no texture set.
        using var server = new PromoServer { iconDelay = TimeSpan.FromSeconds(8) };
        var scene = new MenuScene();
        scene.Wait(3.5f);
        Assert.True(scene.crossPromotion.appImage.gameObject.activeSelf);
        Assert.NotEqual(CrossPromotionState, PanelState(scene));
        scene.Wait(1f);
        Assert.False(scene.crossPromotion.appImage.gameObject.activeSelf);
        Assert.Equal(CrossPromotionState, PanelState(scene));
        Assert.Null(scene.crossPromotion.appImage.texture);
    }
}
