using System;
using System.Collections;
using UnityEngine;

namespace Donuts.Network
{
	// A POST form of every element's pairs; parse, signature, API error, tutorial state,
	// indicator, then OnSuccess or OnError; a newer resource revision loads the Download scene after.
	// A response without its model key gives the handlers a fresh, empty model.
	public class Request<T> where T : BaseResponse
	{
		const long ConnectionErrorCode = -1;
		const long SignatureErrorCode = -2;

		string url;
		IParam param;
		string sigKey;

		public event Action<T> OnSuccess;
		public event Action<Error> OnError;

		// On a connection failure, asks the player and sends the same params again instead of failing.
		public bool DoRetry { get; set; }

		public Request( string url, IParam param, string sigKey ) {
			this.url = url;
			this.param = param;
			this.sigKey = sigKey;
			OnError += DefaultError;
		}

		public void DefaultError( Error e ) {
			if( InputBlocker.Instance != null )
				InputBlocker.Instance.ForceRelease();
			SimplePopup.OkMessageWindow( e.errorMessage );
		}

		public IEnumerator Connect() {
			while( true ) {
				var form = new WWWForm();
				foreach( var elem in param.ToList() )
					foreach( var pair in elem.ToList() )
						form.AddField( pair.Key, pair.Value );

				string text = null;
				using( var www = ApiClient.Instance.CreateWWW( url, form ) ) {
					yield return www;
					if( string.IsNullOrEmpty( www.error ) )
						text = www.text;
				}

				ResponseTop<T> top = null;
				if( !string.IsNullOrEmpty( text ) ) {
					try {
						top = ResponseTop<T>.Parse( text );
					} catch( Exception e ) {
						Debug.LogWarning( "Request: unreadable response from " + url + ": " + e.Message );
					}
				}

				if( top == null ) {
					if( DoRetry ) {
						bool closed = false;
						ConnectingManager.Instance.ForceDeactivate();
						if( InputBlocker.Instance != null )
							InputBlocker.Instance.ForceRelease();
						SimplePopup.OkMessageWindow( message( MessageID.ConnectionRetry ), () => closed = true );
						while( !closed )
							yield return null;
						ConnectingManager.Instance.Activate();
						continue;
					}
					fail( new Error( ConnectionErrorCode, message( MessageID.ConnectionFailed ) ) );
					yield break;
				}

				if( !top.IsValidResponse( sigKey ) ) {
					fail( new Error( SignatureErrorCode, message( MessageID.JsonSignatureError ) ) );
					yield break;
				}

				if( top.error != null ) {
					fail( top.error );
					yield break;
				}

				if( top.tutorial != null )
					TutorialManager.Instance.UpdateState( top.tutorial );

				ConnectingManager.Instance.Deactivate();
				if( OnSuccess != null )
					OnSuccess( top.Model != null ? top.Model : Activator.CreateInstance<T>() );

				if( top.rev > ResourceManager.Instance.Revision && SceneManager.Instance.LoadingSubScene != SubScene.Download )
					SceneManager.Instance.LoadSubScene( SubScene.Download );
				yield break;
			}
		}

		void fail( Error error ) {
			ConnectingManager.Instance.ForceDeactivate();
			if( OnError != null )
				OnError( error );
		}

		// Before the message table has loaded (the inspection check at boot) the id's name stands in.
		static string message( MessageID id ) {
			return MessageManager.IsReady ? MessageManager.GetMessage( id ) : id.ToString();
		}
	}
}
