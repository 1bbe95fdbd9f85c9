/*
 * Calls the client's WCF proxy aspect directly through OnInvoke in its EndCall mode. The factory
 * and the current-channel slot both point at a duplex net.tcp endpoint on a loopback port, which a
 * local TcpListener holds open. The constructor starts the listener first so the port in the
 * address is real, then builds the factory and an unopened client proxy on that address; Dispose
 * stops the listener. Factory and CurrentChannel give the aspect getters, plus a setter, over the
 * test's own fields, so a channel the aspect swaps in lands back in _currentChannel.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Attributes;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using RalteDor.IclWebCommServiceRef;
using RalteDor.WcfCallbacks;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The client's channel aspects, run by hand as an EndCall on the channel a BeginCall left: a
    /// proxy, never opened, to a socket that accepts connections (Mono connects on creation).
    /// </summary>
    public class WcfProxyAspectTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, and the constructor reads the chosen port
        /// back from LocalEndpoint once Start has run.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly DuplexChannelFactory<IclWebCommService> _factory;
        private IclWebCommService _currentChannel;

        public WcfProxyAspectTests()
        {
            _listener.Start();
            var callbacks = new InstanceContext(new IclWebDuplexCallbacks());
            var address = new EndpointAddress("net.tcp://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/none");
            _factory = new DuplexChannelFactory<IclWebCommService>(callbacks, new NetTcpBinding(), address);
            _currentChannel = new IclWebCommServiceClient(callbacks, new NetTcpBinding(), address);
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private Property<DuplexChannelFactory<IclWebCommService>> Factory()
        {
            return new Property<DuplexChannelFactory<IclWebCommService>> { Get = () => _factory };
        }

        private Property<IclWebCommService> CurrentChannel()
        {
            // The setter writes straight to the field, so the test can see a channel the aspect
            // puts in place of the current one.
            return new Property<IclWebCommService> { Get = () => _currentChannel, Set = channel => _currentChannel = channel };
        }

        [Fact]
        public void AFailedCallReachesTheCaller()
        {
            var aspect = new OnWCFProxyCallAttribute
            {
                AsynchronousCallType = OnWCFProxyCallAttribute.AsynchronousCallEnum.EndCall,
                IclDuplexChannelFactory = Factory(),
                Channel = CurrentChannel()
            };

            // The proceed delegate throws, and the test expects that exception type to come out of
            // OnInvoke, neither swallowed nor wrapped.
            Assert.Throws<CommunicationException>(() => aspect.OnInvoke(new MethodInterceptionArgs(null, new Arguments(),
                arguments => { throw new CommunicationException("refused"); })));
        }

        [Fact]
        public void EndCallClosesTheChannelItsBeginCallLeft()
        {
            // Taken before OnInvoke because the aspect may replace the channel behind
            // CurrentChannel; the assert checks this original proxy.
            var begun = (ICommunicationObject)_currentChannel;
            var aspect = new OnWCFProxyCallTestAttribute
            {
                AsynchronousCallType = OnWCFProxyCallTestAttribute.AsynchronousCallEnum.EndCall,
                IclDuplexChannelFactory = Factory(),
                Channel = CurrentChannel()
            };

            aspect.OnInvoke(new MethodInterceptionArgs(null, new Arguments(new object[] { null }), arguments => null));

            Assert.Equal(CommunicationState.Closed, begun.State);
        }
    }
}
