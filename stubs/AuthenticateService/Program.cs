// Stand-in for TorrentRover's web service (IAuthenticate), which can't be had.
// It refuses everything: every request, whatever its SOAPAction, gets a SOAP 1.1 fault (HTTP 500).
// It makes no key and lets nothing through: the licence checks (AppStartup, DownloadCheck) refuse,
// no payment option is offered, no pattern is served and no report is taken.
// Start: dotnet run --project stubs/AuthenticateService [url]
// (default url http://localhost:8731, where src/App.config points: http://localhost:8731/Authenticate.svc).
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

class Program
{
    const string Fault =
        "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault>" +
        "<faultcode>s:Server</faultcode>" +
        "<faultstring xml:lang=\"en-US\">The service refuses this request (stand-in service).</faultstring>" +
        "</s:Fault></s:Body></s:Envelope>";

    static void Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : "http://localhost:8731";
        WebApplication app = WebApplication.Create();
        app.Run(context =>
        {
            Console.WriteLine(context.Request.Method + " " + context.Request.Path + " SOAPAction " + context.Request.Headers["SOAPAction"] + ": refused");
            context.Response.StatusCode = 500;
            context.Response.ContentType = "text/xml; charset=utf-8";
            return context.Response.WriteAsync(Fault);
        });
        app.Run(url);
    }
}
