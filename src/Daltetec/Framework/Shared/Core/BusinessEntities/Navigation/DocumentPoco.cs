/*
 * Plain data classes for a navigation document and its template. LegacyRepository.GetDocumentData
 * turns the template's ids, key and display name and the calendar year into legacy context data.
 */
using System;

namespace Daltetec.Framework.Shared.Core.BusinessEntities.Navigation
{
    /// <summary>A document in the navigation tree.</summary>
    public class DocumentPoco
    {
        /// <summary>
        /// Must be set before GetDocumentData, which reads it without a null check.
        /// </summary>
        public DocumentTemplatePoco DocumentTemplate { get; set; }
        public bool DocumentNotInNavigation { get; set; }
        public Guid IdDocumentInfo { get; set; }
        public DateTime OpenedAt { get; set; }
        public object Parent { get; set; }
        public Guid IdFolderStructure { get; set; }
        /// <summary>
        /// Becomes the legacy context's Jahr.
        /// </summary>
        public int CalendarYear { get; set; }
        public string DocumentName { get; set; }
    }

    /// <summary>The template a document is made from, within its application.</summary>
    public class DocumentTemplatePoco
    {
        public Guid Id { get; set; }
        public Guid ApplicationId { get; set; }
        public string DisplayName { get; set; }
        public int DocumentTemplateKey { get; set; }
    }

    public enum PersistAction
    {
        Update
    }
}
