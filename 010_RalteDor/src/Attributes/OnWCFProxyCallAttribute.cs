/*
 * Wraps calls to proxy methods on an object that exposes IclDuplexChannelFactory and
 * CurrentChannel, so each call runs on a channel this aspect manages. Before the call it creates a
 * channel from the factory and stores it in CurrentChannel. After the call it closes that channel.
 * AsynchronousCallType splits this work for Begin/End pairs: BeginCall only opens the channel,
 * EndCall only closes the one opened earlier, and None does both.
 */
namespace Attributes
{
	using AttsInjectorHelper;
	using global::LogWinEvents;
	using RalteDor.IclWebCommServiceRef;
	using PostSharp.Aspects;
	using PostSharp.Aspects.Advices;
	using System;
	using System.ServiceModel;

	[Serializable]
	public class OnWCFProxyCallAttribute : MethodInterceptionAspect, IInstanceScopedAspect
	{
		public enum AsynchronousCallEnum
		{
			None = 0,
			BeginCall,
			EndCall
		}
		public AsynchronousCallEnum AsynchronousCallType = AsynchronousCallEnum.None;

		[ImportMember( "IclDuplexChannelFactory", IsRequired = true, Order = ImportMemberOrder.BeforeIntroductions )]
		public Property<DuplexChannelFactory<IclWebCommService>> IclDuplexChannelFactory;

		[ImportMember( "CurrentChannel", IsRequired = true, Order = ImportMemberOrder.BeforeIntroductions )]
		public Property<IclWebCommService> Channel;
		

		[DoNotUseLogger]
	    public override void OnInvoke( MethodInterceptionArgs methodInterceptionArgs )
		{
			var iclDuplexChannelFactory = IclDuplexChannelFactory.Get();
			// With no factory or no args, this returns without calling Proceed, so the target
			// method body does not run.
			if ( iclDuplexChannelFactory == null ) return;
			if ( methodInterceptionArgs == null ) return;
			if ( Channel == null )
			{
				return;
			}

			ICommunicationObject channelAsInternalCommObj = null;
			var callReturned = false;
			try
			{
				if ( AsynchronousCallType == AsynchronousCallEnum.None || AsynchronousCallType == AsynchronousCallEnum.BeginCall )
				{
					Channel.Set( iclDuplexChannelFactory.CreateChannel() );
				}

				// For EndCall, this reads the channel that the matching BeginCall left in
				// CurrentChannel on the same target instance.
				channelAsInternalCommObj = (ICommunicationObject) Channel.Get();
				methodInterceptionArgs.Proceed();
				callReturned = true;

				if ( AsynchronousCallType == AsynchronousCallEnum.None || AsynchronousCallType == AsynchronousCallEnum.EndCall )
				{
					channelAsInternalCommObj?.Close();
					Console.WriteLine( @"WCF Channel closed successfully." );
				}
			}
			// A failed call aborts the channel it was made on and goes on to the caller; a failed
			// close only aborts the channel, since the call itself has returned.
			catch ( CommunicationException )
			{
				Console.WriteLine( @"WCF CommunicationException captured in aspect attribute - this is normal behavior." );
				channelAsInternalCommObj?.Abort();
				if ( !callReturned ) throw;
			}
			catch ( TimeoutException )
			{
				Console.WriteLine( @"WCF TimeoutException captured in aspect attribute - this is normal behavior." );
				channelAsInternalCommObj?.Abort();
				if ( !callReturned ) throw;
			}
			catch ( Exception ex )
			{
				channelAsInternalCommObj?.Abort();
				LogWinEventsHelper.LogErrorMessage( $"{nameof(OnWCFProxyCallAttribute)} threw the following error: {ex.Message}" );
				if ( !callReturned ) throw;
			}
		}

		[DoNotUseLogger]
		public object CreateInstance(AdviceArgs adviceArgs)
		{
			// Each target instance gets its own shallow copy of the aspect, with the configured
			// AsynchronousCallType carried along.
			return this.MemberwiseClone();
		}

		[DoNotUseLogger]
		public void RuntimeInitializeInstance()
		{
		}
	}
}
