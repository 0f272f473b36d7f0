/*
 * Declares a dual COM interface whose one member exposes the entry's ECM context as the concrete
 * ECM class at DispId 1000, beside the IECM-typed ixECMInstance.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("9F54603E-E553-445d-B03D-B1BB7092F49B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileActivityLogEntry_api{

    [DispId(1000)]
    ECM ECMInstance
    {
        get;
        set;
    }

    }

}
