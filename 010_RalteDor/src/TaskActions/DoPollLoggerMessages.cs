/*
 * Polls a WCF service for trace listener messages on a background task and writes each message
 * into the log window. StartAsyncPollWcfLoggingMessages creates a cancellation source and starts
 * OnPollWcfLoggerMessagesCallback with a TaskObjectState that holds the window, this object and
 * the token. The loop runs one poll, then waits about six seconds, and repeats until Cancel trips
 * the token. Each poll forwards every string, with its DocumentId, to LogWindowCtl. The channel
 * factory is not stored here; it is read from and written to the owning MainWindow.
 */
namespace RalteDor.TaskActions
{
	using Attributes;
	using AttributesCodeInjector.AttsException;
	using AttsInjectorHelper;
	using global::LogWinEvents;
	using RalteDor.IclWebCommServiceRef;
	using MEFLogger.WcfCustomListener;
	using MEFLoggerInterfaces.Enums;
	using MEFLoggerWpfWindow;
	using PostSharp;
	using PostSharp.Aspects;
	using System;
	using System.Diagnostics;
	using System.ServiceModel;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;

	public class DoPollLoggerMessages
	{
		private CancellationTokenSource _cancellationTokenSource;
		private CancellationToken       _cancellationToken;
		private Task                    _task;

		private static readonly Stopwatch TimerToSleep1 = new Stopwatch();
		/// <summary>
		/// This is the 6000 ms pause between polls, waited out in 500 ms sleeps. It is static, like
		/// TimerToSleep1, so all instances share it.
		/// </summary>
		private static readonly TimeSpan  TimerSleepMax = new TimeSpan( 0, 0, 0, 0, 6000 );

		public                  MainWindow    MainWindowParent                 { get; private set; }
		public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
		{
			get { return MainWindowParent?.IclDuplexChannelFactory; }
			set { if ( MainWindowParent != null ) MainWindowParent.IclDuplexChannelFactory = value; }
		}

		[CatchAllExceptionHandling]
		public ICommunicationObject CommunicationObject
		{
			get
			{
				// DuplexChannelFactory is itself an ICommunicationObject, so the parent's factory
				// is returned as it is, or null when there is no parent.
				return IclDuplexChannelFactory;
			}
			private set
			{
				throw new InvalidOperationException();
			}
		}


		private readonly LogWindow _logWindow;

		private  static bool                                        _useInternalLogger;
		public static bool                                        UseInternalLogger
		{
			get => _useInternalLogger;
			set => _useInternalLogger = value;
		}

		public DoPollLoggerMessages( MainWindow mainWindow )
		{
			if ( mainWindow == null )
			{
				throw new ArgumentNullException( nameof(mainWindow) );
			}
			MainWindowParent = mainWindow;
			_logWindow       = new LogWindow();
			// The property is static, so constructing any instance turns the internal logger on
			// for all of them.
			UseInternalLogger = true;
		}

		public void ShowLogWindow()
		{
			if ( _logWindow == null ) return;
			_logWindow.Show();
		}

		public void CloseLogWindow()
		{
			LogWindow.KillWindow = true;
			_logWindow.Close();
		}

		public void Cancel()
		{
			_cancellationTokenSource.Cancel();
			// The wait is at most 25 ms. The loop checks the token only at the start of each
			// round, after the six-second wait, so it is usually still running when Cancel
			// returns.
			if ( !_task.Wait( 25 ) )
			{
				Thread.Sleep( 10 );
			}
		}

		private class TaskObjectState
		{
			public MainWindow         MainWindowParent;
			public DoPollLoggerMessages ThisTask;
			public CancellationToken  CancellationToken;
		}

		[DoNotUseLogger]
		[CatchAllExceptionHandling]
		public void StartAsyncPollWcfLoggingMessages()
		{
			_cancellationTokenSource = new CancellationTokenSource();
			_cancellationToken       = _cancellationTokenSource.Token;
			// Passing the token lets StartNew skip the callback if cancellation comes before the
			// task starts. Once running, the callback reads the copy of the token in
			// TaskObjectState.
			_task = Task.Factory.StartNew( OnPollWcfLoggerMessagesCallback
										 , new TaskObjectState
										   {
											   MainWindowParent = MainWindowParent
											 , ThisTask         = this
											 , CancellationToken = _cancellationToken
										   }
										 , _cancellationToken );
			// The continuation has no options, so the box appears whenever the task ends,
			// including after a cancel.
			_task.ContinueWith( task =>
							   {
								   MessageBox.Show( "Wcf Poll Task exit correctly!", "WCF Poll" );
							   });
		}

		private void OnPollWcfLoggerMessagesCallback( object arg )
		{
			try
			{
				var args = (TaskObjectState) arg;

				while ( true )
				{
					var ct = args.CancellationToken;
					if ( ct.IsCancellationRequested )
					{
						// The outer catch turns this exception into a warning, and the task then
						// ends normally.
						ct.ThrowIfCancellationRequested();
					}

					try
					{
						// A failure in any single poll is swallowed, so the loop keeps polling.
						PollWcfServiceForListenerMessages( args );
					}
					catch ( Exception )
					{
					}

					TimerToSleep1.Reset();
					TimerToSleep1.Start();

					while ( TimerToSleep1.Elapsed.TotalMilliseconds < TimerSleepMax.TotalMilliseconds )
					{
						Thread.Sleep( 500 );
					}
				}
			}
			catch ( OperationCanceledException )
			{
				LogWinEventsHelper.LogWarningMessage( $"Task '{nameof( DoPollLoggerMessages )}' method received the cancel request.  Operation Aborted." );
			}
		}

		[DoNotUseLogger]
		[CatchAllExceptionHandling]
		public void PollWcfServiceForListenerMessages( object arg )
		{
			var            args      = (TaskObjectState) arg;
			DoPollLoggerMessages thisTask  = args.ThisTask;


			WcfTraceListenerMessage[] wcfTraceListenerMessages;
			// The helper returns true when the service call returns false, and in that case
			// nothing is written.
			if ( thisTask.DoWCFGetTraceListenerMessages( null, out wcfTraceListenerMessages ) ) return;

			var traceListenersCount = Trace.Listeners.Count;
			Console.WriteLine( traceListenersCount );
			// Traverse all the messages collected in the listener.
			foreach ( WcfTraceListenerMessage t in wcfTraceListenerMessages )
			{
				var documentId = t.DocumentId;
				var messages   = t.Messages;

				foreach ( string message in messages )
				{
					thisTask.WriteMessageFromWcf( message, documentId );
				}
			}
		}

		[DoNotUseLogger]
		private void WriteMessageFromWcf( string message, int documentId )
		{
			MEFLogger.LogWindowParts.LogWindowCtl.WriteMessageFromWcf( MessageTypeEnum.Information, message, documentId );
		}

		[ServiceExceptionHandling]
		[OnWCFProxyCallTest(
			AsynchronousCallType = OnWCFProxyCallTestAttribute.AsynchronousCallEnum.BeginCall)]
		private bool DoWCFGetTraceListenerMessages( IclWebCommService currentChannel
												  , out WcfTraceListenerMessage[] wcfMessages )
		{
			return !currentChannel.GetWcfTraceListenerMessages( out wcfMessages );
		}
	}
}
