/*
 * Builds signed API requests and URLs for one shared client instance. Every request gets common
 * version and device parameters plus a sig value, computed from the other parameters and the
 * current signing key. That key starts as the binary hash and becomes hash&uuid after SetUUID.
 * InspectionCheck runs without a user identity and, on success, switches the base URL to the one
 * the server returns. A UserId of -1 means no pid parameter is sent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Donuts.Common;


namespace Donuts.Network
{
	public class ApiClient : SingletonBase<ApiClient>
	{
		const string OS            = "android";
		const string BinaryHash    = "YOUR-BINARY-HASH";
		public  const string BaseUrl = "http://api.app.example/";

		public ApiClient() {}

		string sigKey = BinaryHash;
		string baseUrl = BaseUrl; 
		public long UserId { get; set; }

		public bool InspectionChecked {get; private set; }

		public void SetUUID( string uuid ){
			sigKey = string.Format("{0}&{1}", BinaryHash, uuid);
		}

		public void RemoveUUID(){
			sigKey = BinaryHash;
			UserId = -1;
		}

		public void InspectionCheck( Action callback ) {
			long tmpPid = UserId;
			string tmpSigKey = sigKey;
			UserId = -1;
			// The inspection request goes out as an anonymous client; both values are restored on
			// success and on error.
			sigKey = BinaryHash;
			var req = MakeRequest<NetworkModel.ResInspection>();
			req.OnSuccess += res => {
				InspectionChecked = true;
				baseUrl = res.url;
				UserId = tmpPid;
				sigKey = tmpSigKey;
				EventTracker.InReview = res.review;
				callback();
			};
			// Removing the default handler leaves only this one, which restores state and passes
			// the callback to the popup.
			req.OnError -= req.DefaultError;
			req.OnError += e => {
				UserId = tmpPid;
				sigKey = tmpSigKey;
				SimplePopup.OkMessageWindow(e.errorMessage, callback);
			};
			ResourceManager.Instance.StartCoroutine( req.Connect() );
		}

		public Request<T> MakeRequest<T>( params IParamElement[] paramElements ) where T : BaseResponse {
			return MakeRequest<T>( new DefaultParam( paramElements ) );
		}

		public void iOSBasicAuthentication() {
		}

		public Request<T> MakeRequest<T>( IParam param ) where T : BaseResponse {
			ConnectingManager.Instance.Activate();
			addCommonParameters( param );
			// T must declare a public static field named ApiName; without it GetField returns null
			// and this line throws.
			var apiName = typeof (T).GetField ("ApiName").GetValue (null);
			Debug.Log( string.Format("{0}{1}?{2}", baseUrl, apiName, param.Param()) );
			return new Request< T >( baseUrl + apiName, param, sigKey );
		}

		public string MakeUrl( string apiName, params IParamElement[] paramElements ) {
			return MakeUrl( apiName, new DefaultParam( paramElements ) );
		}

		public string MakeUrl( string apiName, IParam param ) {
			addCommonParameters( param );
			return baseUrl + apiName + "?" + param.Param();
		}

		/// <summary>
		/// This adds to the caller's IParam, so passing the same instance twice adds every common
		/// parameter again.
		/// </summary>
		void addCommonParameters( IParam param ) {
			param.AddParam( new StringParam< string >( "ver", Utility.GetVersionString(), true ) );
			param.AddParam( new StringParam< long > ( "rev", SaveManager.GetInt("rev", 0 )));
			param.AddParam( new StringParam< long > ( "ts" , Utility.GetUnixTime() ) );
			param.AddParam( new StringParam< string >( "os", OS ) );
			param.AddParam( new StringParam< string >( "blt", UniDeviceInfo.DeviceInfo.BuildVersion, true ) );
			param.AddParam( new StringParam< string >( "device", UniDeviceInfo.DeviceInfo.DeviceName, true ) );
			param.AddParam( new StringParam< string >( "platform", UniDeviceInfo.DeviceInfo.DeviceModel, true ) );
			param.AddParam( new StringParam< string >( "osversion", UniDeviceInfo.DeviceInfo.OSVersion, true ) );
			param.AddParam( new StringParam< long > ( "jb", UniDeviceInfo.DeviceInfo.Rooted ? 1 : 0 ) );
			if( UserId != -1 )
				param.AddParam( new StringParam< long > ( "pid", UserId ) );
			// This must stay last: the signature covers every parameter added before it, sorted
			// ordinally by key with unescaped values, and sig itself is left out.
			param.AddParam( new StringParam< string >( "sig", NetworkUtil.MakeSignature( sigKey, param.Signature() ), false ) );
		}

		public WWW CreateWWW (string url, WWWForm form = null) {
			if (form == null) form = new WWWForm ();
			Dictionary<string, string> headers = form.headers;
			// An empty form passes null data, so WWW sends a GET; otherwise it POSTs the form with
			// its headers.
			return new WWW (url, form.data.Length != 0 ? form.data : null, headers);
		}
	}

	public class DefaultParam : IParam
	{
		protected IList< IParamElement > param;

		public DefaultParam() {
			this.param = new List< IParamElement >();
		}

		public DefaultParam( IParamElement[] elem ) {
			this.param = new List< IParamElement >( elem );
		}

		public void AddParam( IParamElement elem ) {
			param.Add( elem );
		}

		public virtual IList< IParamElement > ToList() { return param; }

		public virtual string Param()
		{
			// The query string sorts keys with the default comparer and uses escaped values.
			// Signature sorts ordinally with raw values, so the two strings can differ in order
			// and text.
			return string.Join("&",
					ToList()
						.OrderBy(e => e.Key )
						.Select( e => e.Param() ).ToArray()
			);
		}

		public virtual string Signature()
		{
			return string.Join("&",
					ToList()
						.OrderBy(e => e.Key, StringComparer.Ordinal )
						.Select( e => string.Format("{0}={1}", e.Key, e.Signature()) ).ToArray()
			);
		}

		public virtual void Merge( IParam other ) {
			// Duplicate keys are kept, so a merged key appears twice in both the query and the
			// signature.
			this.param = this.param.Concat(other.ToList()).ToList();
		}
	}

	public class StringParam<T> : IParamElement
	{
		public string Key { get; private set; }
		private T value;
		private bool escape;

		public StringParam(string key, T value) {
			this.Key = key;
			this.value = value;
		}

		public StringParam(string key, T value, bool escape) {
			this.Key = key;
			this.value = value;
			this.escape = escape;
		}

		/// <summary>
		/// A value is escaped only when the three-argument constructor asked for it, as it does for
		/// ver, blt, device, platform and osversion.
		/// </summary>
		public string Param() {
			string v = value.ToString ();
			return string.Format("{0}={1}", Key, escape ? WWW.EscapeURL (v) : v);
		}

		public string Signature() { return value.ToString(); }

		public IList<KeyValuePair<string, string>> ToList() {
			var list = new List<KeyValuePair<string, string>> ();
			list.Add (new KeyValuePair<string, string> (Key, this.value.ToString ()));
			return list;
		}

		public object GetObject() {
			return this.value;
		}
	}
}
