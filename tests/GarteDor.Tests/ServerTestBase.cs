using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GarteDor.Core.Business;
using GarteDor.Core.Model;
using GarteDor.Stubs.DispatchServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GarteDor.Tests
{
    /// <summary>
    /// Starts a fresh dispatch server stand-in on a free loopback port for each test, and points
    /// Core's dispatch address at it through InitDatabase, as the app does.
    /// </summary>
    public abstract class ServerTestBase : CoreTestBase
    {
        protected readonly string Root;
        protected readonly WebApplication Server;

        protected ServerTestBase() : this(freePort())
        {
        }

        ServerTestBase(int p_port) : base("http://127.0.0.1:" + p_port + "/dispatch")
        {
            Root = "http://127.0.0.1:" + p_port;
            Server = Program.Build(new[] { "--urls", Root });
            Server.StartAsync().Wait();
        }

        static int freePort()
        {
            TcpListener l_listener = new TcpListener(IPAddress.Loopback, 0);
            l_listener.Start();
            int l_port = ((IPEndPoint)l_listener.LocalEndpoint).Port;
            l_listener.Stop();
            return l_port;
        }

        /// <summary>
        /// The server's state, where the codes it sent by "SMS" are read.
        /// </summary>
        protected Dispatch Dispatch => Server.Services.GetRequiredService<Dispatch>();

        /// <summary>
        /// Runs a Core call that hands its task to a callback, and returns the task's answer.
        /// </summary>
        protected static T Answer<T>(Action<Action<Task<T>>> p_start)
        {
            TaskCompletionSource<Task<T>> l_done = new TaskCompletionSource<Task<T>>();
            p_start(t => l_done.SetResult(t));
            Assert.True(l_done.Task.Wait(10000));
            return l_done.Task.Result.Result;
        }

        protected static RegistrationResponse Register(string p_first_name)
        {
            return Answer<RegistrationResponse>(done => new RegisterCell(p_first_name, "Doe", "1", "5145550000", "en").Start(null, (t, c, n, f, l) => { done(t); return 0; }));
        }

        protected static VerifyCellNumberResponse Validate(string p_registration_uid, string p_code)
        {
            return Answer<VerifyCellNumberResponse>(done => new ValidateCode("1", "5145550000", p_registration_uid, p_code, "en").Start(null, t => { done(t); return 0; }));
        }

        protected static EnumGetCustomerServiceUrlStatus FindServiceUrl()
        {
            return new ServiceUrl(45.5, -73.6, "1.0", "android", "14", "HT", "en").Start();
        }

        /// <summary>
        /// Finds the service address, registers the phone and validates its code, as a new user
        /// does; returns the session id.
        /// </summary>
        protected string SignIn()
        {
            Assert.Equal(EnumGetCustomerServiceUrlStatus.Ok, FindServiceUrl());
            string l_registration_uid = Register("Jo").RegistrationUID;
            return Validate(l_registration_uid, Dispatch.CodeOf(l_registration_uid)).SUID;
        }

        public override void Dispose()
        {
            Server.StopAsync().Wait();
            Server.DisposeAsync().AsTask().Wait();
            base.Dispose();
        }
    }
}
