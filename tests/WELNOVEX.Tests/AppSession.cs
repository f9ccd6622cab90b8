extern alias api;
using System.Text.RegularExpressions;
using api::WELNOVEX.ApiServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using WELNOVEX.HeadlessHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELNOVEX.Tests;

/// <summary>
/// The API stand-in on a free loopback port and the app in the headless host against it; steps
/// name screen lines by pattern rather than by number.
/// </summary>
public sealed class AppSession : IDisposable
{
    public WebApplication Api { get; }
    public Store Store { get; }
    public HeadlessApp App { get; private set; }
    public string Screen { get; private set; }
    readonly string _folder = Directory.CreateTempSubdirectory("welnovex-").FullName;

    public AppSession()
    {
        Api = ApiServerApp.Build(new[] { "--urls", "http://127.0.0.1:0" }, Path.Combine(AppContext.BaseDirectory, "seed.json"));
        Api.StartAsync().GetAwaiter().GetResult();
        Store = Api.Services.GetRequiredService<Store>();
        Environment.SetEnvironmentVariable("WELNOVEX_API_URL", Api.Urls.First() + "/api");
        Restart();
    }

    /// <summary>
    /// Starts the app again on the same saved preferences, as after quitting it.
    /// </summary>
    public void Restart(bool signedOut = false)
    {
        if (signedOut)
        {
            foreach (var file in Directory.GetFiles(_folder)) File.Delete(file);
        }
        App = HeadlessApp.Start(_folder);
        Screen = App.Screen();
    }

    /// <summary>
    /// The number of the n-th numbered line that matches the pattern.
    /// </summary>
    public int Find(string pattern, int occurrence = 1)
    {
        var matches = Regex.Matches(Screen, @"\[(\d+)\] " + pattern);
        Assert.True(matches.Count >= occurrence, $"no line '{pattern}' (#{occurrence}) on:\n{Screen}");
        return int.Parse(matches[occurrence - 1].Groups[1].Value);
    }

    public string Run(string command) => Screen = App.Run(command);

    public string Type(string hint, string text, int occurrence = 1) => Run($"type {Find($@"entry \({Regex.Escape(hint)}\)", occurrence)} {text}");

    public string Tap(string caption, int occurrence = 1) => Run($"tap {Find($"button \"{Regex.Escape(caption)}\"", occurrence)}");

    public string TapItem(int item) => Run($"tap {Find("tap area", item)}");

    /// <summary>
    /// Taps the list item that shows the given text.
    /// </summary>
    public string TapItem(string text)
    {
        var items = Screen.Split("-- item ").Skip(1).ToList();
        return TapItem(items.FindIndex(block => block.Contains(text)) + 1);
    }

    public string Check(string hint) => Run($"check {Find($@"check \({Regex.Escape(hint)}\)")}");

    public string Pick(string hint, string choice, int occurrence = 1)
    {
        var line = Regex.Match(Screen, $@"\[(\d+)\] picker \({Regex.Escape(hint)}\).*\[(.*)\]");
        var skip = occurrence - 1;
        while (skip-- > 0) line = line.NextMatch();
        var index = line.Groups[2].Value.Split(", ").Select(x => x.Split('=', 2)).First(x => x[1] == choice)[0];
        return Run($"pick {line.Groups[1].Value} {index}");
    }

    public string SignIn(string phone, string password)
    {
        if (!Screen.Contains("(LoginPage)")) Restart(signedOut: true);
        Type("Telephone", phone);
        Type("Mot de Passe", password);
        return Tap("Connexion");
    }

    /// <summary>
    /// From My tickets, opens RandomTicketPage, lists the tickets at 500 and buys the given number.
    /// </summary>
    public void BuyTicketsAt500(int count)
    {
        Tap("icon E145");
        Pick("", "500", 1);
        Pick("", "500", 2);
        Tap("Rafraichir");
        for (var i = 0; i < count; i++) Tap("Acheter");
    }

    public string LastAlert => App.Alerts.LastOrDefault();

    public void Dispose()
    {
        Api.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(_folder, true);
    }
}
