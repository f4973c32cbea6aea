/*
 * Declares the shell's access check: whether a principal holds the requested permissions on a
 * securable and a function, each given by category and id.
 */
using System;

namespace Daltetec.Framework.Shared.Core.AccessControl
{
    /// <summary>The shell's access control (implemented by the shell).</summary>
    public interface IAccessControlCmc
    {
        bool IsAccessAllowed(IAccessControlPrincipal principal, AccessControlPermissions requestedPermissions, string securableCategoryName, Guid securableId, string functionCategoryName, Guid functionId);
    }

    public interface IAccessControlPrincipal
    {
    }

    [Flags]
    public enum AccessControlPermissions
    {
        Execute = 1
    }
}
