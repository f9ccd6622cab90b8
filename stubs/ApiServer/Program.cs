// Stand-in for the app's REST back end: only the routes the app's jobs call, under /api, each reply
// an ApiResponse in the app's JSON rules (snake_case names, enums as strings).
using WELNOVEX.ApiServer;

var app = ApiServerApp.Build(args, Path.Combine(AppContext.BaseDirectory, "seed.json"));
app.Run();
