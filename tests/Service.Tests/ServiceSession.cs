using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using RalteDor.IclWebCommServiceRef;
using SelsaVel;

namespace Service.Tests
{
    /// <summary>
    /// One test's session: a client through the generated proxy with a recording callback object, on
    /// the ServiceHost for IclWebCommService that the tests share, and a temp folder. The host is
    /// opened once on a free loopback net.tcp port, as the host program opens it, and stays open:
    /// closing a TCP host under Mono can end the process from a listener thread.
    /// </summary>
    internal sealed class ServiceSession : IDisposable
    {
        private static readonly Lazy<string> Address = new Lazy<string>(OpenHost);

        public ServiceSession()
        {
            // Every test starts on Azure, which carries the jobs (Amazon S3 ends at the DevPay
            // purchase check), with no compression and no chunks.
            CloudServicesAPI.UseCompression = false;
            CloudServicesAPI.TransferInChunks = false;
            CloudServicesAPI.UseDevelopmentMode = false;
            CloudServicesAPI.CloudServiceType = SelsaVel.Enums.CloudService.Azure;

            Callbacks = new RecordingCallbacks();
            Client = new IclWebCommServiceClient(new InstanceContext(Callbacks), Binding(), new EndpointAddress(Address.Value));

            Folder = Path.Combine(Path.GetTempPath(), "ServiceTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        private static string OpenHost()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var address = "net.tcp://localhost:" + port + "/ICLWebService/IclWebCommService";

            var host = new ServiceHost(typeof(WcfRalteDorWebCommService.IclWebCommService));
            host.AddServiceEndpoint(typeof(WcfRalteDorWebCommService.IIclWebCommService), Binding(), address);
            // Faults carry the service's exception type, so the tests can tell the error paths apart.
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            return address;
        }

        public IclWebCommServiceClient Client { get; private set; }

        public RecordingCallbacks Callbacks { get; private set; }

        public string Folder { get; private set; }

        /// <summary>
        /// Writes a file under the temp folder (creating its folders) and returns its full path.
        /// </summary>
        public string WriteFile(string relativePath, string content)
        {
            var fullPath = Path.Combine(Folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            File.WriteAllText(fullPath, content);
            return fullPath;
        }

        private static NetTcpBinding Binding()
        {
            // The quotas of the host's App.config: batches of 100 items and whole listings.
            var binding = new NetTcpBinding { MaxReceivedMessageSize = 16777216, MaxBufferSize = 16777216 };
            binding.ReaderQuotas.MaxArrayLength = 16777216;
            binding.ReaderQuotas.MaxStringContentLength = 16777216;
            return binding;
        }

        public void Dispose()
        {
            // Closing a duplex TCP session waits out its timeout under Mono, so it is aborted.
            Client.Abort();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// One OperationCompletedEventHandler callback.
    /// </summary>
    internal sealed class Completion
    {
        public bool Result;
        public bool Cancelled;
        public int FailedCount;
        public int TotalCount;
    }

    /// <summary>
    /// The client's callback object: records progress and completion callbacks from the service.
    /// Callbacks run on WCF's threads, not on the test runner's synchronization context, which the
    /// waiting test holds.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false)]
    internal sealed class RecordingCallbacks : IclWebCommServiceCallback
    {
        private readonly List<OperationProgress> _progress = new List<OperationProgress>();
        private readonly Queue<Completion> _completions = new Queue<Completion>();

        public List<OperationProgress> Progress
        {
            get { lock (_progress) return new List<OperationProgress>(_progress); }
        }

        /// <summary>
        /// Waits up to a minute for the next completion callback.
        /// </summary>
        public Completion WaitForCompletion()
        {
            lock (_completions)
            {
                if (_completions.Count == 0 && !Monitor.Wait(_completions, TimeSpan.FromMinutes(1)))
                {
                    throw new TimeoutException("No completion callback arrived.");
                }
                return _completions.Dequeue();
            }
        }

        public void OperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount)
        {
            lock (_completions)
            {
                _completions.Enqueue(new Completion { Result = result, Cancelled = cancelled, FailedCount = failedCount, TotalCount = totalCount });
                Monitor.PulseAll(_completions);
            }
        }

        public void OperationFileProgress(OperationProgress operationProgress)
        {
            lock (_progress) _progress.Add(operationProgress);
        }

        public void OnEndRetrieveFiles()
        {
        }

        public IAsyncResult BeginOperationCompletedEventHandler(bool result, bool cancelled, int failedCount, int totalCount, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndOperationCompletedEventHandler(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginOperationFileProgress(OperationProgress operationProgress, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndOperationFileProgress(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginOnEndRetrieveFiles(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndOnEndRetrieveFiles(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
