// Stand-in for the campaign REST server (placeholder until its endpoints land).
using Microsoft.AspNetCore.Builder;

var app = WebApplication.CreateBuilder(args).Build();
app.Run("http://localhost:5080");
