using System;
using System.Runtime.InteropServices;

// optional named attributes not currently implemented: helpstring, helpcontext, hidden

namespace Agilent
{
	namespace ECMAPI
	{
		[ComVisible(true)]
		[Guid("B4459567-5CED-4d2e-910E-B08BA84783BD")]
		[InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IECMException
		{
			[DispId(100)]
			int ECMCode						{ get; }
			[DispId(101)]
			String ECMMessage				{ get; }
			[DispId(102)]
			void FillFromLastThrown			( );
#pragma warning disable 3010
            // CLSCompliant(false) because Ixxxxx hungarian notation violates CLS rule #3.
            [CLSCompliant(false)]
			[DispId(103)]
			void ixDoThrowExt				( IECMException oECMException );
            /// <summary>
            /// Values passed by ref can be filled in by the call, so callers must pass variables,
            /// not constants.
            /// </summary>
            [CLSCompliant(false)]
			[DispId(104)]
			void SetErrorDefaultsExt		( ref int iErrCode, ref String sErrMsg );
#pragma warning restore 3010
			/// <summary>
			/// Setters take a token and return a bool reporting whether the value was applied.
			/// </summary>
			[DispId(105)]													// not DISPID_VALUE, since that conflicts with inspector 'foreach' statement
			bool CustomSet_ECMCode			( String token, int value );
			[DispId(106)]													// not DISPID_VALUE, since that conflicts with inspector 'foreach' statement
			bool CustomSet_ECMMessage		( String token, String value );
		};
	};
};
