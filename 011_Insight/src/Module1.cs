internal partial class Module1 {
    /// <summary>
    /// Zeroes the 64-bit word that holds the counter pointer. A fresh count then reads as empty to
    /// IsSharedCountEmpty, and ReleaseSharedCount skips it. The same pointer is returned so the
    /// call can be chained.
    /// </summary>
    internal static unsafe boost.detail.shared_count* InitSharedCount(boost.detail.shared_count* self) {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Passes the stored counter to hut only when one is present, so an empty count releases
    /// nothing. The word in self is not cleared afterwards.
    /// </summary>
    internal static unsafe void ReleaseSharedCount(boost.detail.shared_count* self) {
        // The word is read as an unsigned address. Zero is the empty marker written by
        // InitSharedCount.
        ulong counter = (ulong)(*(long*)self);
        if (counter != 0ul) {
            hut(counter);
        }
    }

    /// <summary>
    /// Exchanges the counter words of two counts through a temporary, with no release or increment
    /// on either side. Example: self holding A and r holding B end with self holding B and r
    /// holding A. Swapping a count with itself leaves it unchanged, because r is read before either
    /// write.
    /// </summary>
    internal static unsafe void SwapSharedCount(boost.detail.shared_count* self, boost.detail.shared_count* r) {
        // r's word is saved first because the next line overwrites it.
        boost.detail.sp_counted_base* counter = (boost.detail.sp_counted_base*)*(long*)r;
        *(long*)r = *(long*)self;
        *(long*)self = (long)counter;
    }

    /// <summary>
    /// The body is empty, so none of the three pointer wrappers is read or changed.
    /// </summary>
    internal static void EnableSharedFromThis(boost.detail.sp_any_pointer owner, boost.detail.sp_any_pointer pointer, boost.detail.sp_any_pointer target) {
    }

    /// <summary>
    /// Returns the given address only. The tag is not read and nothing is written.
    /// </summary>
    internal static unsafe boost.optional_ns.in_place_init_t* InitInPlaceInit(boost.optional_ns.in_place_init_t* self, boost.optional_ns.in_place_init_t.init_tag tag) {
        return self;
    }

    /// <summary>
    /// Like InitInPlaceInit, this ignores the tag, writes nothing and returns self.
    /// </summary>
    internal static unsafe boost.optional_ns.in_place_init_if_t* InitInPlaceInitIf(boost.optional_ns.in_place_init_if_t* self, boost.optional_ns.in_place_init_if_t.init_tag tag) {
        return self;
    }

    /// <summary>
    /// Sets the guard's first byte to 1. MoveScopeGuard writes the same value into the guard it
    /// takes from. The rest of the guard is untouched.
    /// </summary>
    internal static unsafe void DismissScopeGuard(boost.signals2.detail.scope_guard_impl_base* self) {
        *(sbyte*)self = 1;
    }

    /// <summary>
    /// Copies the flag byte from other into self, then sets other's flag to 1, the state
    /// DismissScopeGuard produces. The copy must come first so self gets other's value before it is
    /// overwritten. If self and other are the same address, the flag ends as 1.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost.signals2.detail.scope_guard_impl_base* MoveScopeGuard(boost.signals2.detail.scope_guard_impl_base* self, boost.signals2.detail.scope_guard_impl_base* other) {
        *(byte*)self = *(byte*)other;
        *(sbyte*)other = 1;
        return self;
    }

    /// <summary>
    /// Stores the target storage address in the visitor's first word. A null storage is stored as
    /// zero without any check.
    /// </summary>
    internal static unsafe boost.detail.variant.copy_into* InitCopyInto(boost.detail.variant.copy_into* self, void* storage) {
        *(long*)self = (long)storage;
        return self;
    }

    /// <summary>
    /// A copy with no state: nothing is read from other, and self comes back unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost.parameter.aux.use_default_tag* CopyUseDefaultTag(boost.parameter.aux.use_default_tag* self, boost.parameter.aux.use_default_tag* other) {
        return self;
    }

    /// <summary>
    /// Stores the integer in the first four bytes of the id. Any int, including zero or a negative
    /// value, is kept as given.
    /// </summary>
    internal static unsafe ObjectId* InitObjectId(ObjectId* self, int i) {
        *(int*)self = i;
        return self;
    }

    /// <summary>
    /// Copies only the first 32-bit field of oid into self. If both point to the same id, the value
    /// stays the same.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ObjectId* InitObjectId(ObjectId* self, ObjectId* oid) {
        *(int*)self = *(int*)oid;
        return self;
    }

    /// <summary>
    /// Boxes the framework status code, takes its integer value and casts it to HttpStatusCodeEnum,
    /// so the number carries across unchanged. Example: HttpStatusCode.NotFound (404) becomes the
    /// enum value 404, whether or not that enum names it. ConvertHttpStatusCode does the same.
    /// </summary>
    internal static HttpStatusCodeEnum ToHttpStatusCodeEnum(System.Net.HttpStatusCode status_code) {
        return (HttpStatusCodeEnum)System.Convert.ToInt32((object)status_code);
    }

    /// <summary>
    /// Forwards to SecurityInfo.GetVisionCompatibleSchema and returns its result as is.
    /// </summary>
    internal static int GetVisionCompatibleSchema() {
        return SecurityInfo.GetVisionCompatibleSchema();
    }

    /// <summary>
    /// Turns the 64-bit word in the holder back into a GCHandle and returns the handle's target as
    /// a marshal_context. The word must hold a handle made by InitMarshalContextHandle and not yet
    /// freed by FreeMarshalContextHandle. A zeroed word cannot be turned back into a handle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe msclr.interop.marshal_context GetMarshalContext(gq* self) {
        nint handleValue = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (msclr.interop.marshal_context)handle.Target;
    }

    /// <summary>
    /// Frees the GCHandle stored in the holder, then zeroes the word. The marshal_context it kept
    /// alive can then be collected, and GetMarshalContext can no longer reach it. The handle must
    /// come from InitMarshalContextHandle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeMarshalContextHandle(gq* self) {
        nint handleValue = new System.IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        // The free must come before the zeroing, because the stored value is the only record of
        // which handle to free.
        handle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the marshal_context and stores its IntPtr value as a 64-bit
    /// word in the holder. The handle keeps the context alive until FreeMarshalContextHandle runs,
    /// so each call here needs one matching free.
    /// </summary>
    internal static unsafe gq* InitMarshalContextHandle(gq* self, msclr.interop.marshal_context t) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(long*)self = (long)handleValue.ToPointer();
        return self;
    }

    /// <summary>
    /// Reads back the stored implementation pointer. A holder set up with null returns null.
    /// </summary>
    internal static unsafe boost.signals2.detail.foreign_weak_ptr_impl_base* GetForeignWeakPtrImpl(boost.ForeignWeakPtrRef* self) {
        return (boost.signals2.detail.foreign_weak_ptr_impl_base*)*(long*)self;
    }

    /// <summary>
    /// Stores p as a raw address, with no count taken and no copy made.
    /// </summary>
    internal static unsafe boost.ForeignWeakPtrRef* InitForeignWeakPtrRef(boost.ForeignWeakPtrRef* self, boost.signals2.detail.foreign_weak_ptr_impl_base* p) {
        *(long*)self = (long)p;
        return self;
    }

    /// <summary>
    /// Returns the container pointer kept in the reference's single word. That word is zero after
    /// InitErrorInfoRef.
    /// </summary>
    internal static unsafe boost.exception_detail.error_info_container* GetErrorInfoContainer(boost.exception_detail.ErrorInfoRef* self) {
        return (boost.exception_detail.error_info_container*)*(long*)self;
    }

    /// <summary>
    /// Hands self and x's stored container pointer to hxv. This method writes nothing into self
    /// itself.
    /// </summary>
    internal static unsafe boost.exception_detail.ErrorInfoRef* CopyErrorInfoRef(boost.exception_detail.ErrorInfoRef* self, boost.exception_detail.ErrorInfoRef* x) {
        hxv(self, (boost.exception_detail.error_info_container*)*(long*)x);
        return self;
    }

    /// <summary>
    /// The reference starts with a zero container pointer, which GetErrorInfoContainer returns as
    /// null.
    /// </summary>
    internal static unsafe boost.exception_detail.ErrorInfoRef* InitErrorInfoRef(boost.exception_detail.ErrorInfoRef* self) {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Returns 0 for any state; self is not read.
    /// </summary>
    internal static unsafe int GetCodecEncoding(std.MbCodecState* self) {
        return 0;
    }

    /// <summary>
    /// Returns the constant 6 whatever self holds.
    /// </summary>
    internal static unsafe int GetCodecMaxLength(std.MbCodecState* self) {
        return 6;
    }

    /// <summary>
    /// Always false; self is not read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsCodecAlwaysNoconv(std.MbCodecState* self) {
        return false;
    }

    /// <summary>
    /// Forwards all five arguments unchanged to hxz and returns its result.
    /// </summary>
    internal static unsafe int GetCodecLength(std.MbCodecState* self, _Mbstatet* _State, sbyte* _First1, sbyte* _Last1, ulong _Count) {
        return hxz(self, _State, _First1, _Last1, _Count);
    }

    /// <summary>
    /// Sets *_Mid2 to _First2, so the output position stays at the start of the range, and returns
    /// the fixed value 3. The state and last arguments are not read.
    /// </summary>
    internal static unsafe int CodecUnshift(std.MbCodecState* self, _Mbstatet* state, sbyte* _First2, sbyte* last, sbyte** _Mid2) {
        *(long*)_Mid2 = (long)_First2;
        return 3;
    }

    /// <summary>
    /// Returns the buffer pointer to the caller and zeroes the holder. The holder then no longer
    /// refers to the buffer, and a later FreeNativeBuffer on it passes zero to mor instead of this
    /// buffer.
    /// </summary>
    internal static unsafe sbyte* ReleaseNativeBuffer(msclr.interop.details.NativeBufferRef* self) {
        // The address is read before the holder is zeroed, since the next write erases the
        // holder's only copy.
        long buffer = *(long*)self;
        *(long*)self = 0L;
        return (sbyte*)buffer;
    }

    /// <summary>
    /// Returns the stored buffer address without changing the holder. The result is zero after
    /// ReleaseNativeBuffer.
    /// </summary>
    internal static unsafe sbyte* GetNativeBuffer(msclr.interop.details.NativeBufferRef* self) {
        return (sbyte*)*(long*)self;
    }

    /// <summary>
    /// Passes the stored buffer to mor. The word is not cleared, so the holder still carries the
    /// old address afterwards.
    /// </summary>
    internal static unsafe void FreeNativeBuffer(msclr.interop.details.NativeBufferRef* self) {
        mor((void*)*(long*)self);
    }

    /// <summary>
    /// Asks moe for _size bytes and keeps the returned address in the holder's first word. A size
    /// of zero is passed to moe as is.
    /// </summary>
    internal static unsafe msclr.interop.details.NativeBufferRef* InitNativeBuffer(msclr.interop.details.NativeBufferRef* self, ulong _size) {
        *(long*)self = (long)moe(_size);
        return self;
    }

    /// <summary>
    /// The body is empty; there is nothing to release.
    /// </summary>
    internal static unsafe void DestroyOpaqueRef(boost.OpaqueRef* self) {
    }

    /// <summary>
    /// No-op copy: other is not read and self is returned.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.hi* CopyEmptyTag(std.hi* self, std.hi* other) {
        return self;
    }

    /// <summary>
    /// A negative stored index marks the backup state, encoded as -1 - which. This method decodes
    /// it so callers always get the logical index. Examples: stored -3 gives -1 - (-3) = 2, stored
    /// -1 gives 0, and stored 2 stays 2.
    /// </summary>
    internal static unsafe int GetVariantWhich(boost.gd* self) {
        int which = *(int*)self;
        // The same sign test as IsVariantBackup picks the decoding branch.
        if ((byte)(which < 0 ? 1 : 0) != 0) {
            return -1 - which;
        }
        return which;
    }

    /// <summary>
    /// Same decoding as GetVariantWhich, for ElementRef. Stored -2 gives 1, and non-negative values
    /// pass through unchanged.
    /// </summary>
    internal static unsafe int GetElementWhich(boost.ElementRef* self) {
        int which = *(int*)self;
        if ((byte)(which < 0 ? 1 : 0) != 0) {
            return -1 - which;
        }
        return which;
    }

    /// <summary>
    /// The opaque object's own address is its storage, so self is returned unchanged.
    /// GetOpaqueStorage does the same.
    /// </summary>
    internal static unsafe void* GetOpaqueAddress(boost.OpaqueRef* self) {
        return (void*)self;
    }

    /// <summary>
    /// Nothing to set up; self is returned as given.
    /// </summary>
    internal static unsafe boost.OpaqueRef* InitOpaqueRef(boost.OpaqueRef* self) {
        return self;
    }

    /// <summary>
    /// True exactly when the stored index is negative, the case GetVariantWhich decodes as -1 -
    /// which.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsVariantBackup(boost.gd* self) {
        return (byte)(*(int*)self < 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Writes the raw value without encoding it. To mark backup state, a caller must pass the
    /// already encoded negative number: logical index 2 in backup is stored as -3.
    /// </summary>
    internal static unsafe void SetVariantWhich(boost.gd* self, int which_arg) {
        *(int*)self = which_arg;
    }

    /// <summary>
    /// Same sign test as IsVariantBackup, applied to ElementRef.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsElementBackup(boost.ElementRef* self) {
        return (byte)(*(int*)self < 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Raw write, as in SetVariantWhich; backup state must be passed in already encoded.
    /// </summary>
    internal static unsafe void SetElementWhich(boost.ElementRef* self, int which_arg) {
        *(int*)self = which_arg;
    }

    /// <summary>
    /// The storage object is itself the raw buffer, so its address is returned directly.
    /// </summary>
    internal static unsafe void* GetAlignedStorageAddress(boost.detail.aligned_storage.ic* self) {
        return (void*)self;
    }

    /// <summary>
    /// The pointer argument is dropped; nothing is stored in self.
    /// </summary>
    internal static unsafe boost.detail.sp_any_pointer* InitAnyPointer(boost.detail.sp_any_pointer* self, boost.gl* pointer) {
        return self;
    }

    /// <summary>
    /// Like the other overload, the pointee argument is ignored and self is returned.
    /// </summary>
    internal static unsafe boost.detail.sp_any_pointer* InitAnyPointer(boost.detail.sp_any_pointer* self, boost.signals2.detail.trackable_pointee* pointer) {
        return self;
    }

    /// <summary>
    /// Always null, so this object never yields a deleter.
    /// </summary>
    internal static unsafe void* GetUntypedDeleter(boost.detail.iw* self) {
        return null;
    }

    /// <summary>
    /// Returns null for every type; the type argument is not compared.
    /// </summary>
    internal static unsafe void* GetDeleter(boost.detail.iw* self, type_info* type) {
        return null;
    }

    /// <summary>
    /// Also null for every type; neither argument is read.
    /// </summary>
    internal static unsafe void* GetLocalDeleter(boost.detail.iw* self, type_info* type) {
        return null;
    }

    /// <summary>
    /// Same as GetOpaqueAddress: the object's address is its storage.
    /// </summary>
    internal static unsafe void* GetOpaqueStorage(boost.OpaqueRef* self) {
        return (void*)self;
    }

    /// <summary>
    /// Returns baz cast to a tag pointer, whatever self points to; self is not read.
    /// </summary>
    internal static unsafe boost.mpl.GfTag* GetGfTag(boost.ip* self) {
        return (boost.mpl.GfTag*)baz;
    }

    /// <summary>
    /// Frees x through delete with a size of 1. No destructor of the pointee is run here.
    /// </summary>
    internal static unsafe void DeleteTrackablePointee(boost.signals2.detail.trackable_pointee* x) {
        delete((void*)x, 1ul);
    }

    /// <summary>
    /// The body is empty. Each visitation overload below only calls this, so a visit has no effect.
    /// </summary>
    internal static void VisitationNoop() {
    }

    /// <summary>
    /// Reinterprets raw variant storage as boost.gi. The stored alternative is not checked.
    /// </summary>
    internal static unsafe boost.gi* AsGi(void* storage) {
        return (boost.gi*)storage;
    }

    /// <summary>
    /// The same unchecked reinterpretation, as boost.gm.
    /// </summary>
    internal static unsafe boost.gm* AsGm(void* storage) {
        return (boost.gm*)storage;
    }

    /// <summary>
    /// The same unchecked reinterpretation, as foreign_void_weak_ptr.
    /// </summary>
    internal static unsafe boost.signals2.detail.foreign_void_weak_ptr* AsForeignVoidWeakPtr(void* storage) {
        return (boost.signals2.detail.foreign_void_weak_ptr*)storage;
    }

    /// <summary>
    /// Every argument is ignored and only VisitationNoop runs. The copy_into visitor is never
    /// applied, so nothing is copied into its target storage.
    /// </summary>
    internal static unsafe void VisitationImplInvoke(int which, boost.detail.variant.copy_into* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.gd.has_fallback_type_ fallback, int step) {
        VisitationNoop();
    }

    /// <summary>
    /// Also ends in VisitationNoop; neither internalWhich nor logicalWhich is examined.
    /// </summary>
    internal static unsafe void VisitationImpl(int internalWhich, int logicalWhich, boost.detail.variant.copy_into* visitor, void* storage, boost.mpl.GfTag tag, boost.gd.has_fallback_type_ fallback, boost.mpl.nj* steps, boost.detail.variant.ix* stepState) {
        VisitationNoop();
    }

    /// <summary>
    /// ElementRef counterpart of the overload above, and equally without effect.
    /// </summary>
    internal static unsafe void VisitationImplInvoke(int which, boost.detail.variant.copy_into* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.ElementRef.has_fallback_type_ fallback, int step) {
        VisitationNoop();
    }

    /// <summary>
    /// ElementRef counterpart of the VisitationImpl above; it only calls VisitationNoop.
    /// </summary>
    internal static unsafe void VisitationImpl(int internalWhich, int logicalWhich, boost.detail.variant.copy_into* visitor, void* storage, boost.mpl.GfTag tag, boost.ElementRef.has_fallback_type_ fallback, boost.mpl.nj* steps, boost.detail.variant.ix* stepState) {
        VisitationNoop();
    }

    /// <summary>
    /// Unchecked reinterpretation of storage as boost.gj.
    /// </summary>
    internal static unsafe boost.gj* AsGj(void* storage) {
        return (boost.gj*)storage;
    }

    /// <summary>
    /// Unchecked reinterpretation of storage as foreign_void_shared_ptr.
    /// </summary>
    internal static unsafe boost.signals2.detail.foreign_void_shared_ptr* AsForeignVoidSharedPtr(void* storage) {
        return (boost.signals2.detail.foreign_void_shared_ptr*)storage;
    }

    /// <summary>
    /// Returns a pointer to the smaller value, and _Left on a tie because the test is *_Right &gt;=
    /// *_Left. Examples: 5 and 5 give _Left; 7 and 3 give _Right. The caller gets an address, not a
    /// copy of the value.
    /// </summary>
    internal static unsafe long* MinRef(long* _Left, long* _Right) {
        long* result;
        if (*_Right >= *_Left) {
            result = _Left;
        } else {
            result = _Right;
        }

        return result;
    }

    /// <summary>
    /// No check is made on the range; both pointers are ignored.
    /// </summary>
    internal static unsafe void VerifyRange(sbyte** _First, sbyte** _Last) {
    }

    /// <summary>
    /// Returns the same pointer; nothing is moved.
    /// </summary>
    internal static unsafe std.FwHandle* MoveFw(std.FwHandle* _Val) {
        return _Val;
    }

    /// <summary>
    /// The body is empty, so no allocator state is passed from _Right to _Left.
    /// </summary>
    internal static unsafe void PropagateAllocator(std.ly* _Left, std.ly* _Right) {
    }

    /// <summary>
    /// On self-assignment the method returns at once, so igw never runs on an object that igu is
    /// about to read from. Otherwise igw(self) runs first, then igu copies from _Right.
    /// </summary>
    internal static unsafe std.FwHandle* AssignFw(std.FwHandle* self, std.FwHandle* _Right) {
        if ((nint)self == (nint)_Right) {
            return self;
        }

        igw(self);
        igu(self, _Right);
        return self;
    }

    /// <summary>
    /// True when the stored value is nonzero. Zero means no error, as with std::error_code.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsErrorSet(std.error_code* self) {
        int isSet;
        if (*(int*)self == 0) {
            isSet = 0;
        } else {
            isSet = 1;
        }

        return (byte)isSet != 0;
    }

    /// <summary>
    /// Identity forward of the allocator pointer.
    /// </summary>
    internal static unsafe std.hu* ForwardHu(std.hu* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Passes the message pointer in the first word to __std_system_error_deallocate_message. The
    /// word is left as it was.
    /// </summary>
    internal static unsafe void FreeSystemErrorMessage(std._System_error_message* self) {
        __std_system_error_deallocate_message((sbyte*)*(long*)self);
    }

    /// <summary>
    /// The atomic's value sits in its first word, so its address is reinterpreted directly.
    /// </summary>
    internal static unsafe long* GetAtomicStorage(std.mb* _Source) {
        return (long*)_Source;
    }

    /// <summary>
    /// The memory order is not checked.
    /// </summary>
    internal static void CheckLoadOrder(std.memory_order _Order) {
    }

    /// <summary>
    /// As with loads, the order argument is not checked.
    /// </summary>
    internal static void CheckStoreOrder(std.memory_order _Order) {
    }

    internal static unsafe void DestroyGenericCategory(std._Generic_error_category* self) {
    }

    /// <summary>
    /// Returns the argument unchanged.
    /// </summary>
    internal static unsafe std._Generic_error_category* AddressOfGenericCategory(std._Generic_error_category* _Val) {
        return _Val;
    }

    /// <summary>
    /// Reinterprets the pointer returned by moj as an error_category.
    /// </summary>
    internal static unsafe std.error_category* GetGenericCategory() {
        return (std.error_category*)moj();
    }

    /// <summary>
    /// The error value is the first int of the code.
    /// </summary>
    internal static unsafe int GetErrorValue(std.error_code* self) {
        return *(int*)self;
    }

    /// <summary>
    /// Conditions use the same layout: the value is the first int.
    /// </summary>
    internal static unsafe int GetConditionValue(std.error_condition* self) {
        return *(int*)self;
    }

    internal static unsafe void DestroyErrorCategory(std.error_category* self) {
    }

    internal static unsafe void DestroySystemCategory(std._System_error_category* self) {
    }

    internal static unsafe std._System_error_category* AddressOfSystemCategory(std._System_error_category* _Val) {
        return _Val;
    }

    /// <summary>
    /// Same as GetAtomicStorage: the storage is the first word.
    /// </summary>
    internal static unsafe long* GetAtomicStoragePtr(std.mb* _Source) {
        return (long*)_Source;
    }

    /// <summary>
    /// A plain 64-bit read with no barrier. The unsigned storage is returned as signed, so a stored
    /// value of 2^63 or more comes back negative.
    /// </summary>
    internal static unsafe long AtomicLoad(ulong* _Source) {
        return *(long*)_Source;
    }

    /// <summary>
    /// Like GetGenericCategory, but reinterprets the pointer returned by mok.
    /// </summary>
    internal static unsafe std.error_category* GetSystemCategory() {
        return (std.error_category*)mok();
    }

    /// <summary>
    /// The first word holds the character pointer.
    /// </summary>
    internal static unsafe char* GetBtChars(std.bt* self) {
        return (char*)*(long*)self;
    }

    /// <summary>
    /// The path's text begins at its start, so the path address serves as the string handle.
    /// DestroyPath relies on the same layout.
    /// </summary>
    internal static unsafe std.FwHandle* GetPathText(std.filesystem.path* self) {
        return (std.FwHandle*)self;
    }

    /// <summary>
    /// The first word holds the byte pointer.
    /// </summary>
    internal static unsafe sbyte* GetCdBytes(std.cd* self) {
        return (sbyte*)*(long*)self;
    }

    /// <summary>
    /// Forwards to icx and returns its result.
    /// </summary>
    internal static unsafe std.gg* AppendString(std.gg* self, std.gg* _Right) {
        return icx(self, _Right);
    }

    /// <summary>
    /// Runs ifs on the path viewed as its string handle, then returns self.
    /// </summary>
    internal static unsafe std.filesystem.path* DestroyPath(std.filesystem.path* self) {
        ifs((std.FwHandle*)self);
        return self;
    }

    /// <summary>
    /// The body is empty; there is nothing to undo after a placement construction.
    /// </summary>
    internal static unsafe void PlacementDelete(void* pointer, void* place, z.__clr_placement_new_t placement) {
    }

    /// <summary>
    /// Returns _Where untouched; the size is not checked.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, z.__clr_placement_new_t placement) {
        return _Where;
    }

    /// <summary>
    /// A copy with no state; _Al is not read.
    /// </summary>
    internal static unsafe std.ly* CopyAllocatorLy(std.ly* self, std.ly* _Al) {
        return self;
    }

    /// <summary>
    /// Passes the character to ifz and returns self so appends can be chained.
    /// </summary>
    internal static unsafe std.gg* AppendString(std.gg* self, sbyte _Ch) {
        ifz(self, _Ch);
        return self;
    }

    /// <summary>
    /// memmove handles overlapping source and target ranges. For sbyte data, _Count is also the
    /// number of bytes moved.
    /// </summary>
    internal static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, ulong _Count) {
        memmove((void*)_First1, (void*)_First2, _Count);
        return _First1;
    }

    /// <summary>
    /// Returns the length unchanged.
    /// </summary>
    internal static ulong ConvertSize(ulong _Len) {
        return _Len;
    }

    internal static unsafe std.hu* CopyAllocatorHu(std.hu* self, std.hu* _Al) {
        return self;
    }

    internal static unsafe std.ly* ForwardLy(std.ly* _Arg) {
        return _Arg;
    }

    internal static unsafe std.ly* MoveLy(std.ly* _Arg) {
        return _Arg;
    }

    internal static unsafe std.nf* AddressOfNf(std.nf* _Val) {
        return _Val;
    }

    internal static unsafe std.nf* ForwardNf(std.nf* _Val) {
        return _Val;
    }

    internal static unsafe char** ForwardCharPtr(char** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the 64-bit pointer value from value into _Obj.
    /// </summary>
    internal static unsafe void ConstructCharPtr(char** _Obj, char** value) {
        *(long*)_Obj = *(long*)value;
    }

    internal static unsafe void CopyFwAllocator(std.FwHandle* self, std.FwHandle* _Right) {
    }

    internal static unsafe void DestroyCharPtr(char** _Obj) {
    }

    internal static unsafe std.ly* InitLyAllocator(std.ly* self) {
        return self;
    }

    /// <summary>
    /// Zeroes the first word of the buffer union.
    /// </summary>
    internal static unsafe std.nf._Bxty* InitNfBuffer(std.nf._Bxty* self) {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe void DestroyNfBuffer(std.nf._Bxty* self) {
    }

    internal static unsafe void DestroyNf(std.nf* self) {
    }

    internal static unsafe void DestroyNe(std.ne* self) {
    }

    /// <summary>
    /// The body sets nothing, and all three arguments are ignored.
    /// </summary>
    internal static unsafe std._Fake_proxy_ptr_impl* InitFakeProxy(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container) {
        return self;
    }

    /// <summary>
    /// _Count counts 2-byte chars, so it is doubled into a byte count: 10 chars move 20 bytes.
    /// memmove tolerates overlap.
    /// </summary>
    internal static unsafe char* MoveChars(char* _First1, char* _First2, ulong _Count) {
        memmove((void*)_First1, (void*)_First2, _Count * 2ul);
        return _First1;
    }

    /// <summary>
    /// long.MaxValue as an unsigned number; this is the largest count reported for this allocator.
    /// </summary>
    internal static unsafe ulong GetMaxCountLy(std.ly* allocator) {
        return 9223372036854775807ul;
    }

    /// <summary>
    /// The allocator sits at offset zero, so self is reinterpreted.
    /// </summary>
    internal static unsafe std.ly* GetAllocatorNe(std.ne* self) {
        return (std.ly*)self;
    }

    internal static unsafe std.ly* GetAllocatorFw(std.FwHandle* self) {
        return (std.ly*)self;
    }

    /// <summary>
    /// One less than long.MaxValue.
    /// </summary>
    internal static unsafe ulong GetMaxSizeFw(std.FwHandle* self) {
        return 9223372036854775806ul;
    }

    internal static unsafe std.ly* GetAllocatorNeRef(std.ne* self) {
        return (std.ly*)self;
    }

    internal static unsafe std.ly* GetAllocatorFwRef(std.FwHandle* self) {
        return (std.ly*)self;
    }

    /// <summary>
    /// Counts above long.MaxValue go to ijj before the doubling. Any count up to long.MaxValue
    /// doubles without passing ulong's range; for example, 100 gives 200.
    /// </summary>
    internal static ulong GetWideByteCount(ulong _Count) {
        if (_Count > 9223372036854775807ul) {
            ijj();
        }

        return _Count * 2ul;
    }

    internal static unsafe char* AllocateWideChars(std.ly* self, ulong _Count) {
        if (_Count > 9223372036854775807ul) {
            ijj();
        }

        ulong byteCount = _Count * 2ul;
        void* buffer;
        if (byteCount >= 4096ul) {
            buffer = ijk(byteCount);
        } else if (byteCount != 0ul) {
            buffer = @new(byteCount);
        } else {
            buffer = null;
        }

        return (char*)buffer;
    }

    /// <summary>
    /// Copies one 16-bit unit.
    /// </summary>
    internal static unsafe void AssignWideChar(char* _Left, char* _Right) {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    internal static unsafe void* GetCharPtrAddress(char** _It) {
        return (void*)_It;
    }

    internal static unsafe char** AddressOfCharPtr(char** _Val) {
        return _Val;
    }

    internal static unsafe char** MoveCharPtr(char** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the stored pointer, as ConstructCharPtr does.
    /// </summary>
    internal static unsafe void ConstructCharPtrAt(char** _Obj, char** value) {
        *(long*)_Obj = *(long*)value;
    }

    internal static unsafe void ReleaseFakeProxy(std._Fake_proxy_ptr_impl* self) {
    }

    internal static unsafe char* UnfancyChar(char* _Ptr) {
        return _Ptr;
    }

    internal static unsafe std.hu* MoveHu(std.hu* _Arg) {
        return _Arg;
    }

    internal static unsafe std.hu* AddressOfHu(std.hu* _Arg) {
        return _Arg;
    }

    internal static unsafe std.ln* AddressOfLn(std.ln* _Val) {
        return _Val;
    }

    internal static unsafe std.ln* ForwardLn(std.ln* _Val) {
        return _Val;
    }

    internal static unsafe sbyte** ForwardBytePtr(sbyte** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the 64-bit byte pointer.
    /// </summary>
    internal static unsafe void ConstructBytePtr(sbyte** _Obj, sbyte** value) {
        *(long*)_Obj = *(long*)value;
    }

    internal static unsafe void SwapContainerProxy(std._Container_base0* self, std._Container_base0* other) {
    }

    internal static unsafe void CopyGgAllocator(std.gg* self, std.gg* _Right) {
    }

    /// <summary>
    /// ulong.MaxValue is the largest count reported for this allocator.
    /// </summary>
    internal static unsafe ulong GetMaxCountHu(std.hu* allocator) {
        return ulong.MaxValue;
    }

    internal static unsafe std.hu* GetAllocatorMa(std.ma* self) {
        return (std.hu*)self;
    }

    internal static unsafe std.hu* GetAllocatorGg(std.gg* self) {
        return (std.hu*)self;
    }

    /// <summary>
    /// Compares the values as unsigned, with _Left winning ties. Examples: 4 and 4 give _Left; 2
    /// and 9 give _Right.
    /// </summary>
    internal static unsafe ulong* MaxRef(ulong* _Left, ulong* _Right) {
        ulong* result;
        if ((ulong)(*(long*)_Left) >= (ulong)(*(long*)_Right)) {
            result = _Left;
        } else {
            result = _Right;
        }

        return result;
    }

    /// <summary>
    /// Unsigned minimum with ties going to _Left. Example: 8 and 3 give _Right.
    /// </summary>
    internal static unsafe ulong* MinRef(ulong* _Left, ulong* _Right) {
        ulong* result;
        if ((ulong)(*(long*)_Right) >= (ulong)(*(long*)_Left)) {
            result = _Left;
        } else {
            result = _Right;
        }

        return result;
    }

    /// <summary>
    /// The largest signed 64-bit difference.
    /// </summary>
    internal static long GetMaxDifference() {
        return long.MaxValue;
    }

    internal static unsafe ulong GetMaxSizeGg(std.gg* self) {
        return 9223372036854775807ul;
    }

    internal static unsafe void* NewBytes(ulong _Bytes) {
        return @new(_Bytes);
    }

    internal static unsafe void* AllocateBytes(ulong _Bytes) {
        if (_Bytes >= 4096ul) {
            return ijk(_Bytes);
        }

        if (_Bytes != 0ul) {
            return @new(_Bytes);
        }

        return null;
    }

    internal static ulong ConvertCount(ulong _Count) {
        return _Count;
    }

    /// <summary>
    /// Each one-byte char is one byte, so _Count is already the byte count and no multiply or range
    /// check is needed. The thresholds match AllocateBytes.
    /// </summary>
    internal static unsafe sbyte* AllocateChars(std.hu* self, ulong _Count) {
        void* buffer;
        if (_Count >= 4096ul) {
            buffer = ijk(_Count);
        } else if (_Count != 0ul) {
            buffer = @new(_Count);
        } else {
            buffer = null;
        }

        return (sbyte*)buffer;
    }

    internal static unsafe void* PlacementNew(ulong _Size, void* _Where) {
        return _Where;
    }

    internal static unsafe void* GetBytePtrAddress(sbyte** _It) {
        return (void*)_It;
    }

    internal static unsafe sbyte** AddressOfBytePtr(sbyte** _Val) {
        return _Val;
    }

    internal static unsafe sbyte** MoveBytePtr(sbyte** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the stored byte pointer.
    /// </summary>
    internal static unsafe void ConstructBytePtrAt(sbyte** _Obj, sbyte** value) {
        *(long*)_Obj = *(long*)value;
    }

    internal static unsafe void OrphanAll(std._Container_base0* self) {
    }

    internal static unsafe std.hu* GetAllocatorMaRef(std.ma* self) {
        return (std.hu*)self;
    }

    internal static unsafe std.hu* GetAllocatorGgRef(std.gg* self) {
        return (std.hu*)self;
    }

    internal static unsafe void DestroyBytePtr(sbyte** _Obj) {
    }

    internal static unsafe std.hu* InitHuAllocator(std.hu* self) {
        return self;
    }

    /// <summary>
    /// Zeroes the first word of the buffer union.
    /// </summary>
    internal static unsafe std.ln._Bxty* InitLnBuffer(std.ln._Bxty* self) {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe void DestroyLnBuffer(std.ln._Bxty* self) {
    }

    internal static unsafe void DestroyLn(std.ln* self) {
    }

    internal static unsafe void DestroyMa(std.ma* self) {
    }

    internal static unsafe void AllocProxy(std._Container_base0* self, std._Fake_allocator* allocator) {
    }

    /// <summary>
    /// Copies one byte.
    /// </summary>
    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }

    internal static unsafe sbyte* UnfancyByte(sbyte* _Ptr) {
        return _Ptr;
    }

    internal static unsafe std._Nontrivial_dummy_type* InitDummy(std._Nontrivial_dummy_type* self) {
        return self;
    }

    /// <summary>
    /// A zero word means no counter is held.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSharedCountEmpty(boost.detail.shared_count* self) {
        return (byte)(*(long*)self == 0L ? 1 : 0) != 0;
    }

    /// <summary>
    /// The weak count starts with a zero counter word.
    /// </summary>
    internal static unsafe boost.detail.weak_count* InitWeakCount(boost.detail.weak_count* self) {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// A zero first word marks an empty function, which IsFunctionEmpty tests.
    /// </summary>
    internal static unsafe boost.function_base* InitFunction(boost.function_base* self) {
        *(long*)self = 0L;
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsFunctionEmpty(boost.function_base* self) {
        return (byte)(*(long*)self == 0L ? 1 : 0) != 0;
    }

    /// <summary>
    /// Tests only the lowest bit of the stored word: an odd value gives true, an even one false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasTrivialManager(boost.function_base* self) {
        return ((byte)(uint)(*(long*)self) & 1) != 0;
    }

    /// <summary>
    /// The tracked objects sit at offset zero of the slot.
    /// </summary>
    internal static unsafe std.gk* GetTrackedObjects(boost.signals2.slot_base* self) {
        return (std.gk*)self;
    }

    /// <summary>
    /// Passes the connection, reinterpreted, to hvz.
    /// </summary>
    internal static unsafe void DestroyConnection(boost.signals2.connection* self) {
        hvz((boost.go*)self);
    }

    /// <summary>
    /// InitializeCriticalSection must run before LockMutex, UnlockMutex or DestroyMutex is used on
    /// this mutex.
    /// </summary>
    internal static unsafe boost.signals2.mutex* InitMutex(boost.signals2.mutex* self) {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return self;
    }

    /// <summary>
    /// Under Win32 rules, the section must not be owned by any thread when it is deleted.
    /// </summary>
    internal static unsafe void DestroyMutex(boost.signals2.mutex* self) {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    /// <summary>
    /// Blocks until the section is free. Win32 lets the owning thread enter again, and each entry
    /// then needs its own leave.
    /// </summary>
    internal static unsafe void LockMutex(boost.signals2.mutex* self) {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    /// <summary>
    /// Must be called by the thread that entered, once for each LockMutex.
    /// </summary>
    internal static unsafe void UnlockMutex(boost.signals2.mutex* self) {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    /// <summary>
    /// Same conversion as ToHttpStatusCodeEnum.
    /// </summary>
    internal static HttpStatusCodeEnum ConvertHttpStatusCode(System.Net.HttpStatusCode status_code) {
        return (HttpStatusCodeEnum)System.Convert.ToInt32((object)status_code);
    }

    /// <summary>
    /// Forwards to SecurityInfo.GetCloudUrl.
    /// </summary>
    internal static string GetCloudUrl() {
        return SecurityInfo.GetCloudUrl();
    }

    /// <summary>
    /// Converts the native GUID with imj, then formats it with System.Guid's default format of
    /// hyphenated hex digits.
    /// </summary>
    internal static unsafe string GuidToString(_GUID* guid) {
        System.Guid managedGuid = imj(guid);
        return managedGuid.ToString();
    }

    /// <summary>
    /// Runs ifs on the object's start viewed as a string handle, then returns self.
    /// </summary>
    internal static unsafe Insight.ProgrammeTypeInfo* DestroyProgrammeTypeInfo(Insight.ProgrammeTypeInfo* self) {
        ifs((std.FwHandle*)self);
        return self;
    }

    /// <summary>
    /// Same as DestroyProgrammeTypeInfo: ifs runs on the leading string handle.
    /// </summary>
    internal static unsafe Insight.QualityCheckData* DestroyQualityCheckData(Insight.QualityCheckData* self) {
        ifs((std.FwHandle*)self);
        return self;
    }

    internal static unsafe void AddContainerInfo(std.oo* self, Insight.ContainerInfo* _Val) {
        iqa(self, _Val);
    }

    internal static unsafe void DestroyContainerInfoVector(std.oo* self) {
        itd(self);
    }

    internal static unsafe void AddFileData(std.om* self, Insight.FileData* _Val) {
        iqf(self, _Val);
    }

    internal static unsafe void DestroyFileDataVector(std.om* self) {
        itg(self);
    }

    internal static unsafe void AddPreviousBaselineInfo(std.ol* self, Insight.PreviousBaselineInfo* _Val) {
        iqk(self, _Val);
    }

    internal static unsafe void DestroyPreviousBaselineVector(std.ol* self) {
        itj(self);
    }

    internal static unsafe void AddProgrammeActionInfo(std.ok* self, Insight.ProgrammeActionInfo* _Val) {
        iqp(self, _Val);
    }

    internal static unsafe void DestroyProgrammeActionVector(std.ok* self) {
        itm(self);
    }

    internal static unsafe void AddProgrammeTypeInfo(std.oj* self, Insight.ProgrammeTypeInfo* _Val) {
        iqu(self, _Val);
    }

    internal static unsafe void DestroyProgrammeTypeVector(std.oj* self) {
        itp(self);
    }

    internal static unsafe void AddProgrammeVersionInfo(std.oi* self, Insight.ProgrammeVersionInfo* _Val) {
        iqz(self, _Val);
    }

    internal static unsafe void DestroyProgrammeVersionVector(std.oi* self) {
        its(self);
    }

    internal static unsafe void AddIfcFileInfo(std.oh* self, Insight.IfcFileInfo* _Val) {
        ire(self, _Val);
    }

    internal static unsafe void DestroyIfcFileVector(std.oh* self) {
        itv(self);
    }

    internal static unsafe void AddProgrammeInfo(std.og* self, Insight.ProgrammeInfo* _Val) {
        irj(self, _Val);
    }

    internal static unsafe void DestroyProgrammeVector(std.og* self) {
        ity(self);
    }

    /// <summary>
    /// The allocator is at offset zero of the vector.
    /// </summary>
    internal static unsafe std.ov* GetVectorAllocator(std.oe* self) {
        return (std.ov*)self;
    }

    /// <summary>
    /// The body is empty, so no element in the range is destroyed here.
    /// </summary>
    internal static unsafe void DestroyVectorRange(std.oe* self, std.of* first, std.of* last) {
    }

    internal static unsafe void DestroyOe(std.oe* self) {
        iud(self);
    }

    internal static unsafe void AddHierarchyItem(std.ow* self, Insight.HierarchyItem* _Val) {
        irw(self, _Val);
    }

    internal static unsafe void DestroyHierarchyVector(std.ow* self) {
        iug(self);
    }

    internal static unsafe void AddUdfInfo(std.gs* self, Insight.UDFInfo* _Val) {
        isb(self, _Val);
    }

    internal static unsafe void DestroyUdfVector(std.gs* self) {
        iuj(self);
    }

    /// <summary>
    /// The metadata pointer is the first word.
    /// </summary>
    internal static unsafe Insight.IfcFileMetadata* GetIfcFileMetadata(std.ox* self) {
        return (Insight.IfcFileMetadata*)*(long*)self;
    }

    /// <summary>
    /// Compares the stored element addresses and returns true when they differ.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.gv* self, std.gv* _Right) {
        return (byte)((byte)(*(long*)self == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Moves the stored address forward 24 bytes, one element; two steps from address A reach A +
    /// 48.
    /// </summary>
    internal static unsafe std.gv* IncrementIterator(std.gv* self) {
        *(long*)self = *(long*)self + 24L;
        return self;
    }

    /// <summary>
    /// Returns the stored element address, unchecked.
    /// </summary>
    internal static unsafe boost.gd* DereferenceIterator(std.gv* self) {
        return (boost.gd*)*(long*)self;
    }

    /// <summary>
    /// A default iterator holds a zero address.
    /// </summary>
    internal static unsafe std.gv* InitIterator(std.gv* self) {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Copies the vector's first word, its begin address, into result and returns result.
    /// </summary>
    internal static unsafe std.gv* GetBeginIterator(std.gk* self, std.gv* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// The tick count is the first word of the duration.
    /// </summary>
    internal static unsafe long GetDurationCount(std.chrono.pa* self) {
        return *(long*)self;
    }

    internal static unsafe void DestroyMembers(boost.signals2.detail.gu.members_type* self) {
    }

    internal static unsafe std.pe* GetVectorAllocator(std.oo* self) {
        return (std.pe*)self;
    }

    internal static unsafe void DestroyVectorRange(std.oo* self, Insight.ContainerInfo* first, Insight.ContainerInfo* last) {
    }

    internal static unsafe std.pf* GetVectorAllocator(std.om* self) {
        return (std.pf*)self;
    }

    internal static unsafe void DestroyVectorRange(std.om* self, Insight.FileData* first, Insight.FileData* last) {
    }

    internal static unsafe std.pg* GetVectorAllocator(std.ol* self) {
        return (std.pg*)self;
    }

    internal static unsafe void DestroyVectorRange(std.ol* self, Insight.PreviousBaselineInfo* first, Insight.PreviousBaselineInfo* last) {
    }

    internal static unsafe std.ph* GetVectorAllocator(std.ok* self) {
        return (std.ph*)self;
    }

    internal static unsafe void DestroyVectorRange(std.ok* self, Insight.ProgrammeActionInfo* first, Insight.ProgrammeActionInfo* last) {
    }

    internal static unsafe std.pi* GetVectorAllocator(std.oj* self) {
        return (std.pi*)self;
    }

    internal static unsafe void DestroyVectorRange(std.oj* self, Insight.ProgrammeTypeInfo* first, Insight.ProgrammeTypeInfo* last) {
    }

    internal static unsafe std.pj* GetVectorAllocator(std.oi* self) {
        return (std.pj*)self;
    }

    internal static unsafe void DestroyVectorRange(std.oi* self, Insight.ProgrammeVersionInfo* first, Insight.ProgrammeVersionInfo* last) {
    }

    internal static unsafe std.pk* GetVectorAllocator(std.oh* self) {
        return (std.pk*)self;
    }

    internal static unsafe void DestroyVectorRange(std.oh* self, Insight.IfcFileInfo* first, Insight.IfcFileInfo* last) {
    }

    internal static unsafe std.pl* GetVectorAllocator(std.og* self) {
        return (std.pl*)self;
    }

    internal static unsafe void DestroyVectorRange(std.og* self, Insight.ProgrammeInfo* first, Insight.ProgrammeInfo* last) {
    }

    /// <summary>
    /// The implementation pointer is the first word.
    /// </summary>
    internal static unsafe boost.signals2.detail.pm* GetSignalImpl(boost.hg* self) {
        return (boost.signals2.detail.pm*)*(long*)self;
    }

    internal static unsafe std.ov* GetVectorAllocator(std.po* self) {
        return (std.ov*)self;
    }

    internal static unsafe std.pp* GetVectorAllocator(std.ow* self) {
        return (std.pp*)self;
    }

    internal static unsafe void DestroyVectorRange(std.ow* self, Insight.HierarchyItem* first, Insight.HierarchyItem* last) {
    }

    internal static unsafe std.pq* GetVectorAllocator(std.gs* self) {
        return (std.pq*)self;
    }

    internal static unsafe void DestroyVectorRange(std.gs* self, Insight.UDFInfo* first, Insight.UDFInfo* last) {
    }

    internal static unsafe void DestroyHandle(boost.hh* self) {
    }

    /// <summary>
    /// True when both stored addresses match.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEqual(std.gv* self, std.gv* _Right) {
        return (byte)(*(long*)self == *(long*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores _Parg as the current address; the container argument is ignored.
    /// </summary>
    internal static unsafe std.gv* InitIterator(std.gv* self, boost.gd* _Parg, std._Container_base0* _Pvector) {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe std.hj* GetTrackedObjectsStorage(std.gk* self) {
        return (std.hj*)self;
    }

    internal static unsafe std.np* InitNpFromNode(std.np* self) {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std.ns* InitNsFromNode(std.ns* self) {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe boost.signals2.detail.pv* GetConnectionBodies(boost.signals2.detail.pm.invocation_state* self) {
        return (boost.signals2.detail.pv*)*(long*)self;
    }

    /// <summary>
    /// Leaves the critical section whose address is stored in the first word. The lock must be held
    /// by the current thread.
    /// </summary>
    internal static unsafe void ReleaseLock(boost.signals2.detail.qc* self) {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)*(long*)self);
    }

    internal static unsafe std.pe* GetCompressedAllocator(std.qd* self) {
        return (std.pe*)self;
    }

    internal static unsafe std.pf* GetCompressedAllocator(std.qe* self) {
        return (std.pf*)self;
    }

    internal static unsafe std.pg* GetCompressedAllocator(std.qf* self) {
        return (std.pg*)self;
    }

    internal static unsafe std.ph* GetCompressedAllocator(std.qg* self) {
        return (std.ph*)self;
    }

    internal static unsafe std.pi* GetCompressedAllocator(std.qh* self) {
        return (std.pi*)self;
    }

    internal static unsafe std.pj* GetCompressedAllocator(std.qi* self) {
        return (std.pj*)self;
    }

    internal static unsafe std.pk* GetCompressedAllocator(std.qj* self) {
        return (std.pk*)self;
    }

    internal static unsafe std.pl* GetCompressedAllocator(std.qk* self) {
        return (std.pl*)self;
    }

    /// <summary>
    /// Returns the mutex pointer stored in the first word.
    /// </summary>
    internal static unsafe boost.signals2.mutex* GetMutex(boost.pw* self) {
        return (boost.signals2.mutex*)*(long*)self;
    }

    /// <summary>
    /// Zeroes the first word.
    /// </summary>
    internal static unsafe std.nu* InitNuFromNode(std.nu* self) {
        *(long*)self = 0L;
        return self;
    }
}
