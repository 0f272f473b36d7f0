/*
 * Declares a dual COM interface through which clients open, query and keep alive a server session.
 * A session is opened through one of the Connect variants: a dialog, login XML, a config file, or
 * an existing login or user ID. Clients then read the server, domain and user identity properties
 * and end the session with Disconnect. Connected stays meaningful only while activity is
 * refreshed, either by calling UpdateActivity or by running the background activity thread.
 */
using System;
using System.Runtime.InteropServices;

// optional named attributes not currently implemented: helpstring, helpcontext, hidden

namespace Agilent
{
	namespace ECMAPI
	{
		/// <summary>
		/// The Guid and DispId values are the binary contract seen by COM clients, so changing or
		/// reusing one breaks callers already compiled against it.
		/// </summary>
		[ComVisible(true)]
		[Guid("60922E1E-A279-44ad-B33C-A22189444FD9")]
		[InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IECMConnection
		{
			// Check if connection is currently active.  For this to work you must periodically call .UpdateActivity()
			[DispId(100)]
			bool Connected				{ get; }

			// Read-only properties:

			[DispId(101)]
			String ServerURL			{ get; }
			[DispId(102)]
			String ServerName			{ get; }
			[DispId(103)]
			String DomainID				{ get; }
			[DispId(104)]
			String DomainName			{ get; }
			[DispId(105)]
			String UserID				{ get; }
			[DispId(106)]
			String UserName				{ get; }

			// Read/write properties:
			[DispId(107)]
			String LoginID				{ get; set; }
			[DispId(108)]
			String LoginXML				{ get; set; }
			[DispId(109)]
			IECM ixECMInstance			{ get; set; }

			// public methods:
			[DispId(110)] void ConnectDialog					( int timeoutSeconds );
			[DispId(111)] void Connect							( String loginXML );
			[DispId(112)] void Disconnect						( );
			[DispId(113)] void ConnectUsingConfigFile			( int timeoutSeconds, String configFile, bool showDialogIfNeeded );
			/// <summary>
			/// The login XML comes back through an out parameter, so COM clients receive it by
			/// reference.
			/// </summary>
			[DispId(114)] void DisconnectUsingConfigFile		( String configFile, out String loginXML );
			[DispId(115)] void UpdateActivity					( );
			[DispId(116)] void ConnectUsingExistingLoginID		( String serverURL, String loginID );
			[DispId(117)] void ConnectUsingExistingUserID		( String serverURL, String userID );
			[DispId(119)] String SaveState						( );
			[DispId(120)] void LoadState						( String state );
			[DispId(121)] String SaveToXML						( );
			[DispId(122)] void LoadFromXML						( String data );
			[DispId(123)] bool IsLoginIDActive					( String loginID );
			[DispId(124)] bool IsLoginIDActive					( );
			[DispId(125)] void RecalculateConnectedStatus		( );
			[DispId(127)] void StartUpdateActivityThread		( int seconds );	// will call ECMInstance.UpdateActivity every x seconds
			[DispId(128)] void StopUpdateActivityThread			( bool forceAbort );
			[DispId(129)] bool IsUpdateActivityThreadRunning	( );
		};
	};
};
