/*
 * Declares a dual COM interface with a single member: a readable and writable ECMInstance typed as
 * the concrete ECM class at DispId 1000.
 */
using System;
using System.Runtime.InteropServices;

using Agilent.ECMAPI;
using Agilent.ECMAPI.Internal;

namespace Agilent.ECMAPI{

    [CoVariantReturnTypes]
    [Guid("3A87E2E8-B224-4e94-AAF7-76E35787FB80")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileActivityLog_api{

    [DispId(1000)]
    ECM ECMInstance
    {
        get;
        set;
    }

    }

}
