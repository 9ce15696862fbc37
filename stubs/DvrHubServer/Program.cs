// Stand-in: replacement for the DVR Hub web service, the Xbox Live metadata service and sign-in (see ../../README.md).
var app = Microsoft.AspNetCore.Builder.WebApplication.CreateBuilder(args).Build();
app.Run();
