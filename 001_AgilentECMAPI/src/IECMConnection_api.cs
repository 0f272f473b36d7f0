using System;
using System.Runtime.InteropServices;

// optional named attributes not currently implemented: helpstring, helpcontext, hidden

namespace Agilent
{
	namespace ECMAPI
	{
		/// <summary>
		/// Separate dual interface exposing the concrete ECM type, unlike IECMConnection, which
		/// exposes it as IECM.
		/// </summary>
		[ComVisible(true)]
		[Guid("6C457233-B469-4566-BB75-8998AE82B0CB")]
		[InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IECMConnection_api
		{
			[DispId(1000)]
			ECM ECMInstance					{ get; set; }
		};
	};
};
