/*
 * Raised when patch JSON lacks a required key or holds a wrong type.
 */
using System;

namespace QuateRel.AssetLoading.Patching {
    public class AssetPatchingException : Exception {
        public AssetPatchingException(string message) : base(message) {
        }
    }
}
