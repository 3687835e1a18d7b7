/*
 * Declares internal sealed holder classes and a few small types in LorroFen.BrowserExtensions.
 * Most classes contain only a static field typed as the class itself. About twenty classes instead
 * hold a one-line static helper that wraps a single framework or library expression and returns
 * its result directly, so these helpers keep no state of their own. Two helpers read and write a
 * caller-supplied Dictionary<Guid, CachedPassword> keyed by a document Guid, the same type
 * DocumentIdReader returns. The only mutable shared state is the small set of non-readonly static
 * fields of other types, which any code in the assembly can reassign at any time. Two public enums
 * give the integer codes for a response's state and its error kind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using RoyalDocumentLibrary;

namespace LorroFen.BrowserExtensions
{
    /// <summary>
    /// Like every holder class below, this one is sealed, so nothing can derive from it; its static
    /// field is reached through the type name, not through an instance.
    /// </summary>
    internal sealed class DeploymentEditorFileToken
    {
        /// <summary>
        /// The field is readonly, has no initializer, and this class has no static constructor, so
        /// as declared it holds null. Because the class is sealed, protected internal adds no
        /// derived-class access here and behaves the same as internal.
        /// </summary>
        protected internal static readonly DeploymentEditorFileToken reason;
    }

    internal sealed class DeploymentSetFileToken
    {
        /// <summary>
        /// The field is readonly with no initializer. Only a static constructor or initializer
        /// inside this class could set it, and none is present, so it reads as null.
        /// </summary>
        internal static readonly DeploymentSetFileToken reason;


    }

    internal sealed class DeviceOptionsFileToken
    {
        internal static readonly DeviceOptionsFileToken reason;


    }

    internal sealed class DeviceTokenFileToken
    {
        internal static readonly DeviceTokenFileToken reason;


    }

    internal sealed class DialogCollectionFileToken
    {
        protected internal static readonly DialogCollectionFileToken reason;


    }

    internal sealed class DialogContextFileToken
    {
        protected internal static readonly DialogContextFileToken reason;


    }

    internal sealed class DialogEventArgsFileToken
    {
        internal static readonly DialogEventArgsFileToken reason;


    }

    internal sealed class DialogInfoFileToken
    {
        internal static readonly DialogInfoFileToken reason;


    }

    internal sealed class DialogServiceFileToken
    {
        internal static readonly DialogServiceFileToken reason;


    }

    internal sealed class DialogSetFileToken
    {
        internal static readonly DialogSetFileToken reason;
        /// <summary>
        /// This second readonly field has the same type as reason and, like reason, has no
        /// initializer, so both read as null. It is protected internal, but since the class is
        /// sealed that grants the same access as internal.
        /// </summary>
        protected internal static readonly DialogSetFileToken previousGenerator;


    }

    internal sealed class DialogTableFileToken
    {
        /// <summary>
        /// This plain static field is separate from the method parameter of the same name below.
        /// Inside IncreaseReference, the parameter hides the field.
        /// </summary>
        internal static readonly DialogTableFileToken reason;

        /// <summary>
        /// Builds an exception carrying the given message but does not throw it, so control returns
        /// to the caller, which must throw the result itself for it to take effect. NoInlining
        /// keeps this call as its own stack frame, so a stack trace shows this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static Exception IncreaseReference(string reason)
        {
            // The message comes from the parameter, not the static field of the same name. A null
            // argument is accepted by the Exception constructor and gives the default message
            // text.
            return new Exception(reason);
        }
    }

    internal sealed class DialogTokenFileToken
    {
        internal static readonly DialogTokenFileToken reason;


    }

    internal sealed class DirectoryDesignerFileToken
    {
        internal static readonly DirectoryDesignerFileToken reason;


    }

    internal sealed class DirectoryEditorFileToken
    {
        protected internal static readonly DirectoryEditorFileToken reason;


    }

    internal sealed class DirectoryFactoryFileToken
    {
        protected internal static readonly DirectoryFactoryFileToken reason;


    }

    internal sealed class DirectoryInfoFileToken
    {
        internal static readonly DirectoryInfoFileToken reason;


    }

    internal sealed class DirectoryResolverFileToken
    {
        internal static readonly DirectoryResolverFileToken reason;
        protected internal static readonly DirectoryResolverFileToken previousGenerator;


    }

    internal sealed class DirectorySetFileToken
    {
        internal static readonly DirectorySetFileToken reason;


    }

    internal sealed class DirectorySettingsFileToken
    {
        protected internal static readonly DirectorySettingsFileToken reason;


    }

    internal sealed class DirectoryStackFileToken
    {
        protected internal static readonly DirectoryStackFileToken reason;


    }

    internal sealed class DirectoryTokenFileToken
    {
        protected internal static readonly DirectoryTokenFileToken reason;


    }

    internal sealed class DiskContextFileToken
    {
        internal static readonly DiskContextFileToken reason;


    }

    internal sealed class DiskInfoFileToken
    {
        /// <summary>
        /// Unlike the readonly self-typed fields, this one is a mutable delegate slot shared by the
        /// whole assembly. It stays null until assigned, and calling it while null throws
        /// NullReferenceException. Plain assignment replaces any handler already stored, while +=
        /// combines handlers so each runs in turn.
        /// </summary>
        internal static Action<object, RoyalDocumentLibrary.Utils.TokenResolverEventArgs> reason;


    }

    internal sealed class DiskResolverFileToken
    {
        protected internal static readonly DiskResolverFileToken reason;


    }

    internal sealed class DiskServiceFileToken
    {
        internal static readonly DiskServiceFileToken reason;


    }

    internal sealed class DockingPaneCollectionFileToken
    {
        /// <summary>
        /// This static field is not readonly, so any code in the assembly can store an Exception
        /// here or clear it. All threads see the same single value, and the field holds null until
        /// something assigns it.
        /// </summary>
        internal static Exception      reason;
    }

    internal sealed class DockingPaneTokenFileToken
    {
        internal static readonly DockingPaneTokenFileToken reason;


    }

    internal sealed class DomainContextFileToken
    {
        internal static readonly DomainContextFileToken reason;


    }

    internal sealed class DomainSerializerFileToken
    {
        protected internal static readonly DomainSerializerFileToken reason;
        internal static readonly DomainSerializerFileToken previousGenerator;


    }

    /// <summary>
    /// Wraps a single reflection property read. The static field below follows the same self-typed,
    /// uninitialized pattern as the neighbouring classes.
    /// </summary>
    internal sealed class ParameterTypeReader
    {
        protected internal static readonly ParameterTypeReader reason;

        /// <summary>
        /// Returns the declared type of a reflected parameter. A null parameter fails with
        /// NullReferenceException at the property access. For ref or out parameters the result is
        /// the by-reference type, for example Int32&amp; rather than Int32, so callers comparing
        /// against a plain type must allow for that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static Type Get(ParameterInfo parameter)
        {
            // The property is read fresh on each call, and nothing is cached in this class.
            return parameter.ParameterType;
        }
    }

    internal sealed class DriveInfoFileToken
    {
        protected internal static readonly DriveInfoFileToken reason;


    }

    internal sealed class DriveLayoutFileToken
    {
        internal static readonly DriveLayoutFileToken reason;


    }

    internal sealed class DriveManagerFileToken
    {
        protected internal static readonly DriveManagerFileToken reason;


    }

    internal sealed class EditorDesignerFileToken
    {
        protected internal static readonly EditorDesignerFileToken reason;


    }

    internal sealed class EditorEventArgsFileToken
    {
        protected internal static readonly EditorEventArgsFileToken reason;


    }

    internal sealed class EditorInfoFileToken
    {
        internal static readonly EditorInfoFileToken reason;


    }

    internal sealed class EditorSettingsFileToken
    {
        internal static readonly EditorSettingsFileToken reason;


    }

    internal sealed class EditorStackFileToken
    {
        protected internal static readonly EditorStackFileToken reason;
        internal static readonly EditorStackFileToken previousGenerator;


    }

    internal sealed class EmulatorConverterFileToken
    {
        protected internal static readonly EmulatorConverterFileToken reason;


    }

    internal sealed class EmulatorInvokerFileToken
    {
        protected internal static readonly EmulatorInvokerFileToken reason;


    }

    internal sealed class EmulatorTreeFileToken
    {
        internal static readonly EmulatorTreeFileToken reason;


    }

    internal sealed class FileCollectionFileToken
    {
        protected internal static readonly FileCollectionFileToken reason;


    }

    internal sealed class FileDesignerFileToken
    {
        internal static readonly FileDesignerFileToken reason;


    }

    internal sealed class FileEditorFileToken
    {
        protected internal static readonly FileEditorFileToken reason;


    }

    internal sealed class FileLoaderFileToken
    {
        protected internal static readonly FileLoaderFileToken reason;


    }

    internal sealed class FileManagerFileToken
    {
        protected internal static readonly FileManagerFileToken reason;


    }

    internal sealed class FileResolverFileToken
    {
        internal static readonly FileResolverFileToken reason;
        protected internal static readonly FileResolverFileToken previousGenerator;


    }

    internal sealed class FileTableFileToken
    {
        protected internal static readonly FileTableFileToken reason;


    }

    internal sealed class FormAttributeFileToken
    {
        internal static readonly FormAttributeFileToken reason;


    }

    internal sealed class FormConverterFileToken
    {
        internal static readonly FormConverterFileToken reason;
        protected internal static readonly FormConverterFileToken previousGenerator;


    }

    internal sealed class FormDesignerFileToken
    {
        /// <summary>
        /// Unlike its neighbours, this field is typed as CachedPassword and is not readonly.
        /// It starts as null and can be reassigned from anywhere in the assembly.
        /// </summary>
        internal static CachedPassword reason;


    }

    internal sealed class FormDictionaryFileToken
    {
        protected internal static readonly FormDictionaryFileToken reason;


    }

    internal sealed class FormLayoutFileToken
    {
        protected internal static readonly FormLayoutFileToken reason;


    }

    internal sealed class FormProviderFileToken
    {
        internal static readonly FormProviderFileToken reason;


    }

    internal sealed class FormTreeFileToken
    {
        internal static readonly FormTreeFileToken reason;


    }

    internal sealed class FunctionContextFileToken
    {
        protected internal static readonly FunctionContextFileToken reason;
    }

    internal sealed class FunctionDictionaryFileToken
    {
        protected internal static readonly FunctionDictionaryFileToken reason;


    }

    internal sealed class FunctionLoaderFileToken
    {
        protected internal static readonly FunctionLoaderFileToken reason;


    }

    internal sealed class FunctionScopeFileToken
    {
        protected internal static readonly FunctionScopeFileToken reason;


    }

    internal sealed class FunctionSettingsFileToken
    {
        protected internal static readonly FunctionSettingsFileToken reason;


    }

    internal sealed class FunctionStreamFileToken
    {
        protected internal static readonly FunctionStreamFileToken reason;
        internal static readonly FunctionStreamFileToken previousGenerator;


    }

    internal sealed class GroupContextFileToken
    {
        internal static readonly GroupContextFileToken reason;


    }

    internal sealed class GroupProviderFileToken
    {
        internal static readonly GroupProviderFileToken reason;


    }

    internal sealed class GroupResolverFileToken
    {
        protected internal static readonly GroupResolverFileToken reason;


    }

    internal sealed class GroupServiceFileToken
    {
        internal static readonly GroupServiceFileToken reason;


    }

    internal sealed class IconCollectionFileToken
    {
        internal static readonly IconCollectionFileToken reason;


    }

    internal sealed class IconEventArgsFileToken
    {
        protected internal static readonly IconEventArgsFileToken reason;


    }

    internal sealed class IconInfoFileToken
    {
        protected internal static readonly IconInfoFileToken reason;


    }

    internal sealed class IconManagerFileToken
    {
        internal static readonly IconManagerFileToken reason;

        /// <summary>
        /// Compares two strings using the current culture, with the third argument choosing whether
        /// case is ignored. The result is negative, zero or positive, not just -1, 0 or 1 in
        /// general. For example, ("abc", "ABC", true) gives 0, while ("abc", "ABC", false) gives a
        /// nonzero value. A null string sorts before any non-null string, and two nulls compare as
        /// 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static int IncreaseReference(string reason, string previousGenerator, bool childAddress)
        {
            // The parameters shadow the class's static field, so reason here is the first string
            // argument. Because this overload uses the current culture, the same pair of strings
            // can order differently on machines with different culture settings.
            return string.Compare(reason, previousGenerator, childAddress);
        }
    }

    internal sealed class IconTypeFileToken
    {
        internal static readonly IconTypeFileToken reason;


    }

    internal sealed class ImageFileToken
    {
        internal static readonly ImageFileToken reason;


    }

    internal sealed class ImageListFileToken
    {
        protected internal static readonly ImageListFileToken reason;


    }

    /// <summary>
    /// Delegate for handlers that take a sender and a WebRequestErrorEventArgs argument. Any method
    /// with this exact signature can subscribe.
    /// </summary>
    internal delegate void ImageServiceFileToken(Object sender, WebRequestErrorEventArgs e);

    internal sealed class ImageSiteFileToken
    {
        protected internal static readonly ImageSiteFileToken reason;


    }

    internal sealed class ImageStackFileToken
    {
        internal static readonly ImageStackFileToken reason;
        protected internal static readonly ImageStackFileToken previousGenerator;


    }

    internal sealed class ImageTreeFileToken
    {
        internal static readonly ImageTreeFileToken reason;


    }

    internal sealed class LineCollectionFileToken
    {
        protected internal static readonly LineCollectionFileToken reason;


    }

    /// <summary>
    /// A one-method reflection wrapper. Like the other helpers, it holds no per-call state, and its
    /// static field stays null.
    /// </summary>
    internal sealed class GenericMethodCheck
    {
        protected internal static readonly GenericMethodCheck reason;

        /// <summary>
        /// Reports whether a reflected method or constructor is generic. The result is true both
        /// for generic method definitions such as Foo&lt;T&gt; and for constructed ones such as
        /// Foo&lt;int&gt;. It is false for a non-generic method declared inside a generic type, and
        /// false for constructors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static bool IsGenericMethod(MethodBase method)
        {
            // A null method fails here with NullReferenceException instead of returning false.
            return method.IsGenericMethod;
        }
    }

    internal sealed class LineTokenFileToken
    {
        internal static readonly LineTokenFileToken reason;


    }

    internal sealed class LineTypeFileToken
    {
        internal static readonly LineTypeFileToken reason;


    }

    internal sealed class MemoryInvokerFileToken
    {
        /// <summary>
        /// A mutable static array reference shared by the whole assembly. Even if the reference is
        /// left alone, any holder of it can change the array's bytes in place, and it holds null
        /// until assigned.
        /// </summary>
        internal static Byte[]                                  reason;
    }

    internal sealed class MemorySiteFileToken
    {
        internal static readonly MemorySiteFileToken reason;


    }

    /// <summary>
    /// Writes one entry into a password cache that the caller owns. This class keeps no dictionary
    /// of its own, so the caller decides which dictionary's lifetime and thread use apply.
    /// </summary>
    internal sealed class PasswordCacheWriter
    {
        protected internal static readonly PasswordCacheWriter reason;

        /// <summary>
        /// Stores an entry under a document's Guid through the indexer, so it adds a new key or
        /// silently overwrites an existing one, where Add would throw on a duplicate. Guid.Empty is
        /// a legal key like any other. A null dictionary throws NullReferenceException, and
        /// Dictionary is not thread-safe, so concurrent writers must be serialized by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static void SetValue(Dictionary<Guid, CachedPassword> passwords, Guid documentId, CachedPassword entry)
        {
            // The indexer setter is used, not Add. A second write for the same documentId
            // therefore replaces the first entry and keeps the dictionary's count unchanged.
            passwords[documentId] = entry;
        }
    }

    /// <summary>
    /// Wraps the system clock in a non-inlined call, and its readonly static field stays null like
    /// the others.
    /// </summary>
    internal sealed class LocalClock
    {
        internal static readonly LocalClock reason;

        /// <summary>
        /// Returns the current local time with DateTimeKind.Local, so the value depends on the
        /// machine's time zone setting. Subtracting two readings taken across a daylight-saving
        /// change includes the hour shift. For example, 30 real minutes can come out as 90 or as
        /// -30.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static DateTime Now()
        {
            // Each call reads the clock again. Two calls in quick succession can return equal
            // values, because the clock's resolution is coarser than a tick.
            return DateTime.Now;
        }
    }

    internal sealed class MenuItemCollectionFileToken
    {
        internal static readonly MenuItemCollectionFileToken reason;


    }

    internal sealed class MenuItemEditorFileToken
    {
        internal static readonly MenuItemEditorFileToken reason;


    }

    internal sealed class MenuItemProviderFileToken
    {
        internal static readonly MenuItemProviderFileToken reason;


    }

    internal sealed class MenuItemSerializerFileToken
    {
        internal static readonly MenuItemSerializerFileToken reason;


    }

    internal sealed class MenuItemStackFileToken
    {
        protected internal static readonly MenuItemStackFileToken reason;


    }

    internal sealed class MenuResolverFileToken
    {
        protected internal static readonly MenuResolverFileToken reason;


    }

    internal sealed class MenuTokenFileToken
    {
        protected internal static readonly MenuTokenFileToken reason;


    }

    internal sealed class MethodContextFileToken
    {
        internal static readonly MethodContextFileToken reason;


    }

    internal sealed class MethodDesignerFileToken
    {
        internal static readonly MethodDesignerFileToken reason;


    }

    internal sealed class MethodFactoryFileToken
    {
        internal static readonly MethodFactoryFileToken reason;


    }

    internal sealed class MethodInfoFileToken
    {
        protected internal static readonly MethodInfoFileToken reason;


    }

    internal sealed class MethodLayoutFileToken
    {
        protected internal static readonly MethodLayoutFileToken reason;


    }

    internal sealed class MethodServiceFileToken
    {
        protected internal static readonly MethodServiceFileToken reason;
    }

    /// <summary>
    /// Wraps reading a TimeSpan as fractional seconds.
    /// </summary>
    internal sealed class TimeSpanSeconds
    {
        internal static readonly TimeSpanSeconds reason;

        /// <summary>
        /// Takes the span by reference but only reads it, so the caller's value is left unchanged.
        /// The result keeps fractions and sign. For example, 1 minute 30.5 seconds gives 90.5, and
        /// a span of -2 seconds gives -2.0. The ref parameter means the argument must be an
        /// assignable variable, not a literal or a property result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static double TotalSeconds(ref TimeSpan timeSpan)
        {
            // TotalSeconds is a double computed from the tick count, so very large spans can lose
            // sub-second precision in the result.
            return timeSpan.TotalSeconds;
        }
    }

    internal sealed class NetworkConverterFileToken
    {
        protected internal static readonly NetworkConverterFileToken reason;


    }

    internal sealed class NetworkSiteFileToken
    {
        /// <summary>
        /// A non-readonly static list shared across the assembly. Its element type is not fixed, so
        /// readers must cast each item, and it holds null until assigned.
        /// </summary>
        internal static System.Collections.IList                reason;
    }

    internal sealed class NetworkStackFileToken
    {
        protected internal static readonly NetworkStackFileToken reason;


    }

    internal sealed class NetworkTypeFileToken
    {
        internal static readonly NetworkTypeFileToken reason;


    }

    internal sealed class NodeEditorFileToken
    {
        internal static readonly NodeEditorFileToken reason;


    }

    internal sealed class NodeLayoutFileToken
    {
        protected internal static readonly NodeLayoutFileToken reason;


    }

    /// <summary>
    /// The read-side partner of PasswordCacheWriter, working on the same Dictionary&lt;Guid,
    /// CachedPassword&gt; shape that the caller supplies.
    /// </summary>
    internal sealed class PasswordCacheLookup
    {
        protected internal static readonly PasswordCacheLookup reason;

        /// <summary>
        /// Looks up the cached entry for a document Guid and reports whether one was found. The
        /// entry is passed by ref but forwarded as an out argument, so on a miss it is overwritten
        /// with default(CachedPassword), and any value the caller placed there beforehand is lost.
        /// Check the returned bool before using the entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static bool TryGetValue(Dictionary<Guid, CachedPassword> passwords, Guid documentId, ref CachedPassword entry)
        {
            // TryGetValue never throws for a missing key. Only a null dictionary makes this line
            // fail, with NullReferenceException.
            return passwords.TryGetValue(documentId, out entry);
        }
    }

    internal sealed class NodeTableFileToken
    {
        internal static readonly NodeTableFileToken reason;


    }

    /// <summary>
    /// Wraps a single framework property read. Its readonly static field, like its neighbours', has
    /// no initializer.
    /// </summary>
    internal sealed class NodeTokenFileToken
    {
        internal static readonly NodeTokenFileToken reason;

        /// <summary>
        /// Returns whether a managed debugger is attached at the moment of the call. The answer can
        /// change between two calls if a debugger attaches or detaches, so a stored result goes
        /// stale.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static bool IncreaseReference()
        {
            // The parameterless method name shares a name with the helpers in other classes, but
            // it is a separate static method with no link to them.
            return Debugger.IsAttached;
        }
    }

    internal sealed class OptionsHelperFileToken
    {
        protected internal static readonly OptionsHelperFileToken reason;


    }

    internal sealed class OptionsOptionsFileToken
    {
        protected internal static readonly OptionsOptionsFileToken reason;
    }

    internal sealed class OutlineEditorFileToken
    {
        protected internal static readonly OutlineEditorFileToken reason;


    }

    internal sealed class PackageAttributeFileToken
    {
        internal static readonly PackageAttributeFileToken reason;


    }

    internal sealed class PackageContextFileToken
    {
        internal static readonly PackageContextFileToken reason;


    }

    internal sealed class PackageDesignerFileToken
    {
        protected internal static readonly PackageDesignerFileToken reason;
    }

    internal sealed class PackageDictionaryFileToken
    {
        internal static readonly PackageDictionaryFileToken reason;


    }

    internal sealed class PackageInfoFileToken
    {
        internal static readonly PackageInfoFileToken reason;


    }

    internal sealed class PackageScopeFileToken
    {
        internal static readonly PackageScopeFileToken reason;
        protected internal static readonly PackageScopeFileToken previousGenerator;


    }

    internal sealed class PackageSetFileToken
    {
        protected internal static readonly PackageSetFileToken reason;


    }

    internal sealed class PageListFileToken
    {
        protected internal static readonly PageListFileToken reason;


    }

    /// <summary>
    /// Reads a StringBuilder's allocated size. The static field of the same name is hidden by the
    /// method parameter below.
    /// </summary>
    internal sealed class PageProviderFileToken
    {
        protected internal static readonly PageProviderFileToken reason;

        /// <summary>
        /// Returns the builder's capacity, not the length of its text. Capacity is always at least
        /// the length. For example, new StringBuilder() followed by Append("abc") has Length 3 but
        /// Capacity 16, so this value cannot be used as a character count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static int IncreaseReference(StringBuilder reason)
        {
            // A null builder throws NullReferenceException here. Capacity can grow after later
            // appends, so the returned number reflects only the moment of the call.
            return reason.Capacity;
        }
    }

    internal sealed class PageStreamFileToken
    {
        internal static readonly PageStreamFileToken reason;


    }

    internal sealed class PageTokenFileToken
    {
        protected internal static readonly PageTokenFileToken reason;


    }

    internal sealed class PaneSetFileToken
    {
        protected internal static readonly PaneSetFileToken reason;


    }

    internal sealed class PartitionConverterFileToken
    {
        protected internal static readonly PartitionConverterFileToken reason;


    }

    internal sealed class PartitionTreeFileToken
    {
        internal static readonly PartitionTreeFileToken reason;


    }

    internal sealed class PathAttributeFileToken
    {
        internal static readonly PathAttributeFileToken reason;


    }

    internal sealed class PathHelperFileToken
    {
        protected internal static readonly PathHelperFileToken reason;
    }

    internal sealed class PathOptionsFileToken
    {
        internal static readonly PathOptionsFileToken reason;
    }

    internal sealed class PathTreeFileToken
    {
        internal static readonly PathTreeFileToken reason;


    }

    internal sealed class PcitureDesignerFileToken
    {
        protected internal static readonly PcitureDesignerFileToken reason;


    }

    internal sealed class PcitureHelperFileToken
    {
        /// <summary>
        /// A mutable static object array. Items of any type can be stored and must be cast when
        /// read, and the array is null until some code assigns it.
        /// </summary>
        internal static Object[]                                reason;
    }

    internal sealed class PcitureTypeFileToken
    {
        protected internal static readonly PcitureTypeFileToken reason;


    }

    internal sealed class PluginDictionaryFileToken
    {
        internal static readonly PluginDictionaryFileToken reason;


    }

    internal sealed class PluginHelperFileToken
    {
        internal static readonly PluginHelperFileToken reason;


    }

    internal sealed class PluginLayoutFileToken
    {
        internal static readonly PluginLayoutFileToken reason;


    }

    internal sealed class PluginQueueFileToken
    {
        protected internal static readonly PluginQueueFileToken reason;


    }

    internal sealed class PluginSerializerFileToken
    {
        protected internal static readonly PluginSerializerFileToken reason;


    }

    /// <summary>
    /// Compares two native-sized integers, for example pointers or handles.
    /// </summary>
    internal sealed class PluginStackFileToken
    {
        internal static readonly PluginStackFileToken reason;

        /// <summary>
        /// Returns true when the two native integers differ and false when they are equal. For
        /// example, comparing IntPtr.Zero with a nonzero handle gives true. nint is 32-bit in a
        /// 32-bit process and 64-bit in a 64-bit one, but the comparison works the same way in
        /// both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static bool IncreaseReference(nint reason, nint previousGenerator)
        {
            // The parameters hide the class's static reason field, so this compares only the two
            // arguments.
            return reason != previousGenerator;
        }
    }

    internal sealed class ProcessInvokerFileToken
    {
        protected internal static readonly ProcessInvokerFileToken reason;


    }

    internal sealed class ProcessOptionsFileToken
    {
        protected internal static readonly ProcessOptionsFileToken reason;


    }

    internal sealed class ProcessSerializerFileToken
    {
        protected internal static readonly ProcessSerializerFileToken reason;
    }

    internal sealed class ProcessStreamFileToken
    {
        internal static readonly ProcessStreamFileToken reason;


    }

    internal sealed class ProjectInvokerFileToken
    {
        protected internal static readonly ProjectInvokerFileToken reason;


    }

    internal sealed class ProjectProviderFileToken
    {
        protected internal static readonly ProjectProviderFileToken reason;


    }

    internal sealed class ProjectSiteFileToken
    {
        internal static readonly ProjectSiteFileToken reason;


    }

    internal sealed class ProjectStreamFileToken
    {
        protected internal static readonly ProjectStreamFileToken reason;


    }

    internal sealed class ProjectTypeFileToken
    {
        protected internal static readonly ProjectTypeFileToken reason;


    }

    /// <summary>
    /// Wraps the reflection call that lists a method's parameters.
    /// </summary>
    internal sealed class ParameterListReader
    {
        protected internal static readonly ParameterListReader reason;

        /// <summary>
        /// Returns the parameters of a method or constructor in declaration order, so index 0 is
        /// the first parameter. A method with no parameters yields an empty array rather than null.
        /// A null method throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static ParameterInfo[] Get(MethodBase method)
        {
            // Each call goes back to reflection instead of reusing an earlier array. A caller that
            // needs the list repeatedly can keep the result itself.
            return method.GetParameters();
        }
    }

    internal sealed class DeclaringTypeReader
    {
        protected internal static readonly DeclaringTypeReader reason;

        /// <summary>
        /// Returns the type that declares the member, which is not always the type it was looked up
        /// on. For example, ToString fetched through a class that does not override it reports
        /// System.Object. For a nested type, the result is the enclosing type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static Type Get(MemberInfo member)
        {
            // The result can be null for members that belong to a module rather than a type, so
            // callers that dereference it must check for null.
            return member.DeclaringType;
        }
    }

    internal sealed class QueueSerializerFileToken
    {
        protected internal static readonly QueueSerializerFileToken reason;


    }

    internal sealed class QueueServiceFileToken
    {
        protected internal static readonly QueueServiceFileToken reason;


    }

    internal sealed class QueueSettingsFileToken
    {
        protected internal static readonly QueueSettingsFileToken reason;


    }

    internal sealed class ReferenceDesignerFileToken
    {
        /// <summary>
        /// A non-readonly static slot for one AutoFillResult, shared by the whole assembly and
        /// reassignable from anywhere in it.
        /// </summary>
        internal static AutoFillResult                          reason;
    }

    internal sealed class ReferenceDictionaryFileToken
    {
        internal static readonly ReferenceDictionaryFileToken reason;


    }

    internal sealed class ReferenceEventArgsFileToken
    {
        protected internal static readonly ReferenceEventArgsFileToken reason;


    }

    internal sealed class ReferenceLoaderFileToken
    {
        protected internal static readonly ReferenceLoaderFileToken reason;


    }

    internal sealed class ReferenceManagerFileToken
    {
        protected internal static readonly ReferenceManagerFileToken reason;


    }

    internal sealed class ReferenceStreamFileToken
    {
        protected internal static readonly ReferenceStreamFileToken reason;


    }

    internal sealed class RegistryEditorFileToken
    {
        protected internal static readonly RegistryEditorFileToken reason;


    }

    internal sealed class RegistryEventArgsFileToken
    {
        protected internal static readonly RegistryEventArgsFileToken reason;


    }

    internal sealed class RegistryTableFileToken
    {
        protected internal static readonly RegistryTableFileToken reason;


    }

    internal sealed class ResourceContextFileToken
    {
        protected internal static readonly ResourceContextFileToken reason;


    }

    internal sealed class ResourceSerializerFileToken
    {
        internal static readonly ResourceSerializerFileToken reason;


    }

    internal sealed class ResourceSiteFileToken
    {
        internal static readonly ResourceSiteFileToken reason;


    }

    internal sealed class ResourceStackFileToken
    {
        protected internal static readonly ResourceStackFileToken reason;


    }

    /// <summary>
    /// Error codes are numbered explicitly as ints, so casting to and from int or serializing the
    /// number keeps each meaning stable even if the members are reordered.
    /// </summary>
    public enum ResponseErrorCode : int
    {
        /// <summary>
        /// Zero is the default for any unset field of this enum type, so a freshly created response
        /// reads as having no known error.
        /// </summary>
        ResponseErrorCode_UnknownOrNoError = 0,
        ResponseErrorCode_InvalidObjectId = 1,
        /// <summary>
        /// A value of 2 marks a response that needs a document password, which ties this code to
        /// the password cache helpers keyed by document Guid.
        /// </summary>
        ResponseErrorCode_DocumentPasswordRequired = 2,
    }
    /// <summary>
    /// Explicit int values make 0 mean success and 1 mean error, whatever order the members appear
    /// in.
    /// </summary>
    public enum ResponseState : int
    {
        /// <summary>
        /// Because Success is 0, default(ResponseState) and any unset field read as Success, so an
        /// error must be set explicitly with ResponseState_Error.
        /// </summary>
        ResponseState_Success = 0,
        ResponseState_Error = 1,
    }

    internal sealed class SelectionFactoryFileToken
    {
        internal static readonly SelectionFactoryFileToken reason;
    }

    internal sealed class SelectionHelperFileToken
    {
        protected internal static readonly SelectionHelperFileToken reason;
    }

    internal sealed class SelectionResolverFileToken
    {
        protected internal static readonly SelectionResolverFileToken reason;
    }

    /// <summary>
    /// Delegate for handlers that take a sender and a ResultEventArgs argument.
    /// </summary>
    internal delegate void SelectionStackFileToken(Object sender, ResultEventArgs e);

    internal sealed class ServerResolverFileToken
    {
        protected internal static readonly ServerResolverFileToken reason;
    }

    internal sealed class ServerSiteFileToken
    {
        internal static readonly ServerSiteFileToken reason;
    }

    internal sealed class ServerTypeFileToken
    {
        internal static readonly ServerTypeFileToken reason;
    }

    internal sealed class SolutionDictionaryFileToken
    {
        /// <summary>
        /// A shared static MemoryStream reference. It is null until assigned, and all threads would
        /// share one stream position.
        /// </summary>
        internal static System.IO.MemoryStream                  reason;
    }

    internal sealed class SolutionFileToken
    {
        internal static readonly SolutionFileToken reason;
    }

    /// <summary>
    /// Delegate for handlers that take a sender and a ProcessExceptionEventArgs argument.
    /// </summary>
    internal delegate void SolutionOptionsFileToken(Object sender, ProcessExceptionEventArgs e);

    internal sealed class SolutionServiceFileToken
    {
        internal static readonly SolutionServiceFileToken reason;
    }

    internal sealed class SolutionTokenFileToken
    {
        internal static readonly SolutionTokenFileToken reason;
        protected internal static readonly SolutionTokenFileToken previousGenerator;
    }

    internal sealed class StoreCollectionFileToken
    {
        internal static readonly StoreCollectionFileToken reason;
    }

    internal sealed class StoreFileToken
    {
        protected internal static readonly StoreFileToken reason;
    }

    internal sealed class StoreTreeFileToken
    {
        protected internal static readonly StoreTreeFileToken reason;
    }

    internal sealed class StreamCollectionFileToken
    {
        internal static readonly StreamCollectionFileToken reason;
    }

    internal sealed class StreamFactoryFileToken
    {
        protected internal static readonly StreamFactoryFileToken reason;
    }

    internal sealed class StreamFileToken
    {
        protected internal static readonly StreamFileToken reason;
    }

    internal sealed class StreamProviderFileToken
    {
        internal static readonly StreamProviderFileToken reason;
    }

    /// <summary>
    /// Joins three strings in a single non-inlined call.
    /// </summary>
    internal sealed class StringConcatenation
    {
        internal static readonly StringConcatenation reason;

        /// <summary>
        /// Joins three strings in order, treating each null argument as an empty string. For
        /// example, (null, "a", null) gives "a", and three nulls give an empty string rather than
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static string Concat(string first, string second, string third)
        {
            // string.Concat allocates the joined result once for the three parts instead of
            // building intermediate strings pair by pair.
            return string.Concat(first, second, third);
        }
    }

    internal sealed class StreamSettingsFileToken
    {
        protected internal static readonly StreamSettingsFileToken reason;
    }

    internal sealed class StreamStackFileToken
    {
        protected internal static readonly StreamStackFileToken reason;
    }

    internal sealed class StubCollectionFileToken
    {
        protected internal static readonly StubCollectionFileToken reason;
    }

    internal sealed class StubDictionaryFileToken
    {
        internal static readonly StubDictionaryFileToken reason;
    }

    internal sealed class StubFileToken
    {
        protected internal static readonly StubFileToken reason;
    }

    internal sealed class StubInfoFileToken
    {
        internal static readonly StubInfoFileToken reason;
    }

    /// <summary>
    /// Converts a plain string through an extension method from one of the imported namespaces.
    /// </summary>
    internal sealed class SecureStringConverter
    {
        internal static readonly SecureStringConverter reason;

        /// <summary>
        /// Passes the plain-text password to the ConvertToSecureString extension and returns its
        /// SecureString. Because this is an extension call, a null password reaches the extension
        /// method rather than failing at the call site, so the null behaviour is whatever that
        /// extension does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static SecureString ToSecureString(string password)
        {
            // The original string argument is still held by the caller after this returns. This
            // method only produces a new SecureString.
            return password.ConvertToSecureString();
        }
    }

    internal sealed class StubServiceFileToken
    {
        protected internal static readonly StubServiceFileToken reason;
    }

    internal sealed class SymbolFactoryFileToken
    {
        protected internal static readonly SymbolFactoryFileToken reason;
    }

    /// <summary>
    /// Delegate for handlers that take a sender and a PluginTestEventArgs argument.
    /// </summary>
    internal delegate void SymbolInvokerFileToken(Object sender, PluginTestEventArgs e);

    /// <summary>
    /// Wraps reading a StringBuilder's current text.
    /// </summary>
    internal sealed class StringBuilderTextReader
    {
        protected internal static readonly StringBuilderTextReader reason;

        /// <summary>
        /// Returns a snapshot of the builder's current contents as a new string. Later appends to
        /// the builder do not change a string already returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static string Get(StringBuilder builder)
        {
            // A null builder throws NullReferenceException. An empty builder returns the empty
            // string, not null.
            return builder.ToString();
        }
    }

    internal sealed class SymbolSerializerFileToken
    {
        protected internal static readonly SymbolSerializerFileToken reason;
    }

    internal sealed class TemplateAttributeFileToken
    {
        protected internal static readonly TemplateAttributeFileToken reason;
    }

    internal sealed class TemplateOptionsFileToken
    {
        internal static readonly TemplateOptionsFileToken reason;
    }

    internal sealed class TemplateSetFileToken
    {
        internal static readonly TemplateSetFileToken reason;
    }

    internal sealed class TemplateSiteFileToken
    {
        internal static readonly TemplateSiteFileToken reason;
    }

    internal sealed class TemplateStreamFileToken
    {
        protected internal static readonly TemplateStreamFileToken reason;
    }

    internal sealed class TemplateTableFileToken
    {
        internal static readonly TemplateTableFileToken reason;
    }

    /// <summary>
    /// Wraps a single reflection property read that returns a member's short name.
    /// </summary>
    internal sealed class MemberNameReader
    {
        protected internal static readonly MemberNameReader reason;

        /// <summary>
        /// Returns a member's simple name without namespace or declaring type. Constructors report
        /// ".ctor", and generic types carry their arity, for example List`1 for List&lt;T&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static string Get(MemberInfo member)
        {
            // A null member throws NullReferenceException here.
            return member.Name;
        }
    }

    internal sealed class TextFileHelperFileToken
    {
        internal static readonly TextFileHelperFileToken reason;
    }

    /// <summary>
    /// Reads the mode of an auto-fill element. Unlike most neighbours, it declares two readonly
    /// self-typed static fields.
    /// </summary>
    internal sealed class AutoFillElementMode
    {
        internal static readonly AutoFillElementMode reason;
        /// <summary>
        /// Like reason above, this readonly field has no initializer and keeps null. Being
        /// protected internal in a sealed class, it behaves as internal.
        /// </summary>
        protected internal static readonly AutoFillElementMode previousGenerator;

        /// <summary>
        /// Returns the element's Mode property unchanged, so any check against a particular mode is
        /// left to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static AutoFillMode Get(AutoFillElement element)
        {
            return element.Mode;
        }
    }

    internal sealed class TextFileTreeFileToken
    {
        internal static readonly TextFileTreeFileToken reason;
    }

    internal sealed class ToolbarConverterFileToken
    {
        protected internal static readonly ToolbarConverterFileToken reason;
    }

    /// <summary>
    /// Reads the Guid that identifies a document.
    /// </summary>
    internal sealed class DocumentIdReader
    {
        protected internal static readonly DocumentIdReader reason;

        /// <summary>
        /// Returns the document's Id as a Guid. That is the same key type used by the
        /// Dictionary&lt;Guid, CachedPassword&gt; that PasswordCacheWriter and PasswordCacheLookup
        /// take.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static Guid GetId(RoyalDocument document)
        {
            // The property is read on each call, and nothing is cached here.
            return document.Id;
        }
    }

    internal sealed class NamespaceReader
    {
        protected internal static readonly NamespaceReader reason;

        /// <summary>
        /// Returns the namespace of a type, for example "System.Text" for StringBuilder. Types
        /// declared in the global namespace return null, and a nested type reports the namespace of
        /// its outermost enclosing type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static string Get(Type type)
        {
            // A null type throws NullReferenceException. Callers joining the result into a longer
            // name must allow for a null namespace.
            return type.Namespace;
        }
    }

    internal sealed class ToolbarSetFileToken
    {
        protected internal static readonly ToolbarSetFileToken reason;
    }

    internal sealed class ToolbarSettingsFileToken
    {
        protected internal static readonly ToolbarSettingsFileToken reason;
    }

    internal sealed class ToolboxContextFileToken
    {
        internal static readonly ToolboxContextFileToken reason;
    }

    internal sealed class ToolboxFactoryFileToken
    {
        internal static readonly ToolboxFactoryFileToken reason;
    }

    internal sealed class ToolboxHelperFileToken
    {
        protected internal static readonly ToolboxHelperFileToken reason;
    }

    internal sealed class ToolboxProviderFileToken
    {
        protected internal static readonly ToolboxProviderFileToken reason;
    }

    internal sealed class ToolboxScopeFileToken
    {
        internal static readonly ToolboxScopeFileToken reason;
        /// <summary>
        /// The second readonly field, like the first, has no initializer and stays null.
        /// </summary>
        protected internal static readonly ToolboxScopeFileToken previousGenerator;
    }

    internal sealed class ToolboxSiteFileToken
    {
        protected internal static readonly ToolboxSiteFileToken reason;
    }

    internal sealed class ToolboxTypeFileToken
    {
        internal static readonly ToolboxTypeFileToken reason;
    }

    /// <summary>
    /// Delegate for handlers that take a sender and a DictionaryResultEventArgs argument.
    /// </summary>
    internal delegate void TreeNodeContextFileToken(Object sender, DictionaryResultEventArgs e);


    internal sealed class TreeNodeConverterFileToken
    {
        internal static readonly TreeNodeConverterFileToken reason;
    }

    internal sealed class TreeNodeEventArgsFileToken
    {
        protected internal static readonly TreeNodeEventArgsFileToken reason;
    }

    internal sealed class TreeNodeListFileToken
    {
        internal static readonly TreeNodeListFileToken reason;
    }

    internal sealed class TreeNodeServiceFileToken
    {
        internal static readonly TreeNodeServiceFileToken reason;
    }

    internal sealed class TreeNodeTableFileToken
    {
        internal static readonly TreeNodeTableFileToken reason;
    }

    internal sealed class VectorConverterFileToken
    {
        protected internal static readonly VectorConverterFileToken reason;
    }

    internal sealed class VectorInfoFileToken
    {
        protected internal static readonly VectorInfoFileToken reason;
    }

    internal sealed class VectorManagerFileToken
    {
        protected internal static readonly VectorManagerFileToken reason;
    }

    internal sealed class VectorOptionsFileToken
    {
        protected internal static readonly VectorOptionsFileToken reason;
    }

    internal sealed class VectorQueueFileToken
    {
        protected internal static readonly VectorQueueFileToken reason;
    }

    internal sealed class VectorSettingsFileToken
    {
        protected internal static readonly VectorSettingsFileToken reason;
    }

    internal sealed class ViewAttributeFileToken
    {
        internal static readonly ViewAttributeFileToken reason;
    }

    internal sealed class ViewServiceFileToken
    {
        protected internal static readonly ViewServiceFileToken reason;
    }

    internal sealed class WindowConverterFileToken
    {
        protected internal static readonly WindowConverterFileToken reason;
    }

    internal sealed class WindowDesignerFileToken
    {
        internal static readonly WindowDesignerFileToken reason;
    }

    internal sealed class WindowManagerFileToken
    {
        protected internal static readonly WindowManagerFileToken reason;
    }

    internal sealed class WindowStackFileToken
    {
        protected internal static readonly WindowStackFileToken reason;
    }

    internal sealed class XmlFileDesignerFileToken
    {
        internal static readonly XmlFileDesignerFileToken reason;
    }

    internal sealed class XmlFileInfoFileToken
    {
        protected internal static readonly XmlFileInfoFileToken reason;
    }

    internal sealed class XmlFileOptionsFileToken
    {
        internal static readonly XmlFileOptionsFileToken reason;
        /// <summary>
        /// Both readonly fields here lack initializers. This class has no static constructor to set
        /// them, so they stay null.
        /// </summary>
        protected internal static readonly XmlFileOptionsFileToken previousGenerator;
    }

    internal sealed class XmlFileQueueFileToken
    {
        protected internal static readonly XmlFileQueueFileToken reason;
    }

    internal sealed class XmlFileResolverFileToken
    {
        protected internal static readonly XmlFileResolverFileToken reason;
    }

    internal sealed class XmlFileScopeFileToken
    {
        /// <summary>
        /// A mutable static slot for a single BrowserPluginRequest, shared across the assembly. It
        /// holds at most one request at a time, and each assignment replaces the previous one.
        /// </summary>
        internal static BrowserPluginRequest                        reason;
    }

    internal sealed class XmlFileStackFileToken
    {
        protected internal static readonly XmlFileStackFileToken reason;
    }

    /// <summary>
    /// Wraps reading a reflected parameter's name.
    /// </summary>
    internal sealed class ParameterNameReader
    {
        protected internal static readonly ParameterNameReader reason;

        /// <summary>
        /// Returns the parameter's declared name as written in the signature. It identifies the
        /// parameter by name only, so a caller that needs its index must read Position instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static string Get(ParameterInfo parameter)
        {
            // A null parameter throws NullReferenceException here, and the name is read again on
            // every call.
            return parameter.Name;
        }
    }

    internal sealed class XmlFileTreeFileToken
    {
        /// <summary>
        /// This last holder, like most others, has a readonly self-typed field with no initializer,
        /// so it reads as null.
        /// </summary>
        internal static readonly XmlFileTreeFileToken reason;
    }
}
