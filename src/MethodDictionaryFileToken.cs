namespace LorroFen.BrowserExtensions;

using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Text;

// ReSharper disable InconsistentNaming

internal sealed class MethodDictionaryFileToken
{
    /// <summary>
    /// Access right passed to OpenProcess when querying this process; the call in
    /// IsDebuggerAttached gets its rights from HiddenNumbers.
    /// </summary>
    internal const uint PROCESS_QUERY_INFORMATION = 0x0400;
    internal const uint PROCESS_DUP_HANDLE = 0x0040;
    internal const int PROCESS_BASIC_INFORMATION = 0;

    /// <summary>
    /// Set by EnumWindowCallback and read by IsDebuggerAttached after EnumWindows returns. It is
    /// static and shared, so two overlapping checks on different threads can overwrite each other's
    /// result.
    /// </summary>
    private static bool debuggerWindowFound;

    /// <summary>
    /// The kernel32 and user32 entry points below are bound through P/Invoke. Their signatures must
    /// match the Win32 declarations, or arguments are marshalled wrongly.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
    internal static extern void SetLastError(uint errorCode);

    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
    internal static extern int CloseHandle(nint hProcess);

    [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
    internal static extern nint OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId);

    [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
    internal static extern uint GetCurrentProcessId();

    [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
    internal static extern nint LoadLibrary(string libraryName);

    /// <summary>
    /// Each GetProcAddress overload marshals the returned function pointer straight into a typed
    /// delegate. A null pointer (export not found) comes back as a null delegate, so callers must
    /// check for null before invoking.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern NtQueryInformationProcessBasic GetNtQueryInformationProcessBasic(nint hModule, string lpProcName);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern NtQueryInformationProcessDebugPort GetNtQueryInformationProcessDebugPort(nint hModule, string lpProcName);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern CheckRemoteDebuggerPresent GetCheckRemoteDebuggerPresent(nint hModule, string lpProcName);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern IsDebuggerPresent GetIsDebuggerPresent(nint hModule, string lpProcName);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern OutputDebugStringA GetOutputDebugStringA(nint hModule, string lpProcName);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern EnumWindows GetEnumWindows(nint hModule, string lpProcName);

    [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
    internal static extern int GetClassName(nint hWnd, StringBuilder lpClassName,
        int nMaxCount);

    /// <summary>
    /// Mirrors the native basic-information layout field by field in sequential order. Reordering
    /// or retyping a field shifts every later field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal sealed class ProcessBasicInformation
    {
        internal nint ExitStatus;
        internal nint PebBaseAddress;
        internal nint AffinityMask;
        internal nint BasePriority;
        internal nint UniqueProcessId;
        internal nint ParentProcessId;
    }

    internal delegate int IsDebuggerPresent();

    /// <summary>
    /// Delegate handed to EnumWindows. The instance must stay reachable for the whole native
    /// enumeration, or the garbage collector may free it while native code still calls it.
    /// </summary>
    internal delegate int Win32Callback(nint wnd, nint lParam);

    internal delegate void OutputDebugStringA([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

    internal delegate int CheckRemoteDebuggerPresent(nint hProcess, ref int pbDebuggerPresent);

    internal delegate int NtQueryInformationProcessDebugPort(nint ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

    internal delegate int NtQueryInformationProcessBasic(nint ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

    internal delegate int EnumWindows(Win32Callback lpEnumFunc, nint lParam);

    /// <summary>
    /// Called once per top-level window during EnumWindows. It compares the window's class name
    /// against a list of names and records a match in debuggerWindowFound. Its return value tells
    /// EnumWindows whether to continue or stop.
    /// </summary>
    private static int EnumWindowCallback(nint wnd, nint lParam)
    {
        string[] classNames = default;
        string className = default, candidate = default;
        int result = default;
        int index = default;
        try
        {
            classNames = ProcessResolverFileToken.IncreaseReference(HiddenNumbers.Get(816));
            // Overwrites one entry of the fetched name list, so the list must be long enough for
            // that index.
            classNames[HiddenNumbers.Get(820)] = HiddenStrings.Get(2323);
            className = GetClassName(wnd);
            for (index = HiddenNumbers.Get(824);
                 index < (int)AssistantStackFileToken.IncreaseReference(classNames);
                 index += HiddenNumbers.Get(840))
            {
                candidate = classNames[index];
                // The third argument selects the comparison mode, and a result of 0 means the
                // names compare equal.
                if (IconManagerFileToken.IncreaseReference(className, candidate, HiddenNumbers.Get(828) != 0) == 0)
                {
                    // Records the hit in the shared static field, because the callback has no
                    // other way to report back to IsDebuggerAttached.
                    debuggerWindowFound = HiddenNumbers.Get(832) != 0;
                    result = HiddenNumbers.Get(836);
                    return result;
                }
            }

            return HiddenNumbers.Get(844);
        }
        catch (Exception ex)
        {
            // Passes the exception together with the local state to the logger, then rethrows, so
            // the caller still sees the original exception.
            ExceptionRecorder.Record(ex, wnd, lParam, classNames, className,
                candidate, result, classNames, classNames, index);
            throw;
        }
    }

    /// <summary>
    /// Reads the window's class name into a buffer whose capacity is passed as nMaxCount. A longer
    /// class name is truncated to fit, not rejected.
    /// </summary>
    internal static string GetClassName(nint wnd)
    {
        StringBuilder className = default;
        try
        {
            className = CommandTableFileToken.IncreaseReference(HiddenNumbers.Get(848));
            GetClassName(wnd, className, PageProviderFileToken.IncreaseReference(className));
            return StringBuilderTextReader.Get(className);
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, wnd, className);
            throw;
        }
    }

    /// <summary>
    /// Throws when IsDebuggerAttached reports a debugger. Otherwise it returns without any effect.
    /// </summary>
    internal static void ThrowIfDebuggerAttached()
    {
        string message = default;
        try
        {
            if (IsDebuggerAttached())
            {
                message = HiddenStrings.Get(2338);
                throw DialogTableFileToken.IncreaseReference(CommandOptionsFileToken.IncreaseReference(HiddenStrings.Get(2355), message));
            }
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, message);
            throw;
        }
    }

    /// <summary>
    /// Runs several checks in turn and returns as soon as one fires: the first guard,
    /// IsDebuggerPresent, CheckRemoteDebuggerPresent on this process, the CloseHandle probe, and
    /// finally the window-class scan. The inner catch swallows any failure in these checks, so an
    /// error falls through to the final return value instead of propagating.
    /// </summary>
    internal static bool IsDebuggerAttached()
    {
        nint kernelHandle = default;
        IsDebuggerPresent isDebuggerPresent = default;
        uint processId = default;
        nint processHandle = default;
        CheckRemoteDebuggerPresent checkRemoteDebugger = default;
        int remoteDebuggerPresent = default;
        bool closeHandleFailed = default;
        nint userHandle = default;
        EnumWindows enumWindows = default;
        bool result = default;
        try
        {
            try
            {
                // This guard short-circuits every check below it.
                if (NodeTokenFileToken.IncreaseReference())
                {
                    result = HiddenNumbers.Get(852) != 0;
                    return result;
                }

                kernelHandle = LoadLibrary(HiddenStrings.Get(2482));
                isDebuggerPresent = GetIsDebuggerPresent(kernelHandle, HiddenStrings.Get(2507));
                // The export may be missing, giving a null delegate; that check is then skipped,
                // not treated as a hit.
                if (isDebuggerPresent != null)
                {
                    if (isDebuggerPresent() != 0)
                    {
                        result = HiddenNumbers.Get(856) != 0;
                        return result;
                    }
                }

                processId = GetCurrentProcessId();
                processHandle = OpenProcess((uint)HiddenNumbers.Get(860), HiddenNumbers.Get(864), processId);

                // The remote check needs a valid handle to this process; a failed OpenProcess
                // skips it.
                if (PluginStackFileToken.IncreaseReference(processHandle, IntPtr.Zero))
                {
                    try
                    {
                        checkRemoteDebugger = GetCheckRemoteDebuggerPresent(kernelHandle, HiddenStrings.Get(2542));
                        if (checkRemoteDebugger != null)
                        {
                            remoteDebuggerPresent = HiddenNumbers.Get(868);
                            // Both the call's success and the out flag must be nonzero. A failed
                            // call leaves the flag at its preset value and does not count.
                            if (checkRemoteDebugger(processHandle, ref remoteDebuggerPresent) != 0 && remoteDebuggerPresent != 0)
                            {
                                result = HiddenNumbers.Get(872) != 0;
                                return result;
                            }
                        }
                    }
                    finally
                    {
                        // Closes the handle on every path, including the early return above.
                        CloseHandle(processHandle);
                    }
                }

                // Probes how CloseHandle behaves when given the handle value below. The check
                // fires only if that call throws, which sets the flag in the catch block.
                closeHandleFailed = HiddenNumbers.Get(876) != 0;
                try
                {
                    CloseHandle(new IntPtr(HiddenNumbers.Get(880)));
                }
                catch
                {
                    closeHandleFailed = HiddenNumbers.Get(884) != 0;
                }

                if (closeHandleFailed)
                {
                    result = HiddenNumbers.Get(888) != 0;
                    return result;
                }

                try
                {
                    // The window scan is wrapped in its own try block, so a failure here only
                    // skips this last check.
                    userHandle = LoadLibrary(HiddenStrings.Get(2595));
                    enumWindows = GetEnumWindows(userHandle, HiddenStrings.Get(2616));

                    if (enumWindows != null)
                    {
                        // Resets the shared flag before enumerating, so a match left over from an
                        // earlier call cannot leak into this result.
                        debuggerWindowFound = HiddenNumbers.Get(892) != 0;
                        enumWindows(new Win32Callback(EnumWindowCallback), IntPtr.Zero);
                        if (debuggerWindowFound)
                        {
                            result = HiddenNumbers.Get(896) != 0;
                            return result;
                        }
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }

            // Reached when no check fired, or when any check threw inside the swallowing catch.
            return HiddenNumbers.Get(900) != 0;
        }
        catch (Exception ex)
        {
            ExceptionRecorder.Record(ex, kernelHandle, isDebuggerPresent,
                processId, processHandle, checkRemoteDebugger,
                remoteDebuggerPresent, closeHandleFailed, userHandle,
                enumWindows, result);
            throw;
        }
    }
}
