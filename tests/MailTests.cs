/*
 * Checks that the TakeInfos form mails the contents of its two input fields. One test runs a local
 * SmtpServer that serves TLS with a throwaway certificate and requires authentication; Inbox
 * stores what the server receives, and the test decodes the mail. The other test points the form
 * at a port with no listener. In both tests Printed captures the form's log, which is where
 * success and failure are reported.
 */
using System;
using System.Buffers;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.ComponentModel;
using SmtpServer.Protocol;
using SmtpServer.Storage;
using TMPro;
using UnityEngine;
using Xunit;

public class MailTests : SceneTest
{
    // Keeps what a local SMTP server receives.
    class Inbox : IMessageStore
    {
        /// <summary>
        /// Completed by the first saved message; TrySetResult leaves it unchanged for any later
        /// message.
        /// </summary>
        public readonly TaskCompletionSource<(bool secure, string recipients, string message)> received = new TaskCompletionSource<(bool, string, string)>();

        public Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
        {
            // Recipients are joined as user@host with commas, in the transaction's order.
            string recipients = string.Join(",", transaction.To.Select(m => m.User + "@" + m.Host));
            received.TrySetResult((context.Pipe.IsSecure, recipients, Encoding.UTF8.GetString(buffer.ToArray())));
            return Task.FromResult(SmtpResponse.Ok);
        }
    }

    static TakeInfos Form(int port)
    {
        GameObject go = new GameObject("Infos");
        TakeInfos form = go.AddComponent<TakeInfos>();
        form.inputField1 = go.AddComponent<TMP_InputField>();
        // The first field holds the game name and the second holds the pseudo, and the mail body
        // is expected to carry both.
        form.inputField1.text = "Partie 1";
        form.inputField2 = new GameObject("Pseudo").AddComponent<TMP_InputField>();
        form.inputField2.text = "Zorro";
        form.smtpServeur = "localhost";
        form.smtpPort = port;
        return form;
    }

    static int FreePort()
    {
        // Port 0 lets the system choose a free loopback port; the listener is then stopped so that
        // the server can take the port, or so that it stays empty.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public async Task SendsTheInfosToBothRecipientsOverTls()
    {
        using RSA key = RSA.Create(2048);
        // A self-signed certificate, valid from one day before now to one day after, serves the
        // TLS endpoint.
        CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using X509Certificate2 created = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        X509Certificate2 certificate = X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pfx), null);
        int port = FreePort();
        Inbox inbox = new Inbox();
        ServiceProvider services = new ServiceProvider();
        services.Add(inbox);
        // The server accepts only this password, and the test also puts it in SMTP_PASSWORD, so
        // the send succeeds only if the form authenticates with the value from the environment.
        services.Add(new DelegatingUserAuthenticator((user, password) => password == "from the environment"));
        ISmtpServerOptions options = new SmtpServerOptionsBuilder()
            .ServerName("localhost")
            .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, port)).Certificate(certificate).AuthenticationRequired())
            .Build();
        SmtpServer.SmtpServer server = new SmtpServer.SmtpServer(options, services);
        // The start is not awaited, so the server keeps running while the form sends.
        _ = server.StartAsync(CancellationToken.None);
#pragma warning disable SYSLIB0014 // SmtpClient still checks server certificates through it.
        // The client accepts only the test's own certificate, matched by its hash.
        ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => cert.GetCertHashString() == certificate.GetCertHashString();
        Environment.SetEnvironmentVariable("SMTP_PASSWORD", "from the environment");
        try
        {
            Assert.Contains("Mail envoyé !", Printed(() => Form(port).EnvoyerInfos()));
        }
        finally
        {
            // These are restored even when the send fails, so no later test inherits the callback
            // or the password.
            ServicePointManager.ServerCertificateValidationCallback = null;
            Environment.SetEnvironmentVariable("SMTP_PASSWORD", null);
#pragma warning restore SYSLIB0014
            server.Shutdown();
        }

        (bool secure, string recipients, string message) = await inbox.received.Task;
        // The inbox completes only when a message was saved, and secure shows that it arrived over
        // TLS.
        Assert.True(secure);
        Assert.Equal("destinataire@mail.example,destinataire2@mail.example", recipients);
        Assert.Contains("From: destinataire@mail.example", message);
        Assert.Contains("Subject: Joueur Wizard'Venture :Zorro", message);
        // The body after the first blank line is base64, and once decoded it starts with the
        // game-name and pseudo lines.
        string body = Encoding.UTF8.GetString(Convert.FromBase64String(message.Substring(message.IndexOf("\r\n\r\n"))));
        Assert.StartsWith("Nom de la partie : Partie 1\nPseudo : Zorro\n", body);
    }

    [Fact]
    public void AnUnreachableServerIsLoggedNotThrown()
    {
        // Nothing listens on a fresh free port, so the send fails and must be logged instead of
        // thrown.
        string log = Printed(() => Form(FreePort()).EnvoyerInfos());
        Assert.Contains("Error: Erreur envoi mail : ", log);
    }
}
