using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VelleLio.Common
{
    /// <summary>
    /// The members working on a project.
    /// </summary>
    [Serializable]
    public class ProjectTeam
    {
        public BindingList<ProjectTeamMember> Members { get; set; }

        public ProjectTeam()
        {
            Members = new BindingList<ProjectTeamMember>();
        }

        /// <summary>
        /// Returns the member with the id, or null when no member has it.
        /// </summary>
        public ProjectTeamMember GetMemberById(long id)
        {
            return Members.SingleOrDefault(m => m.Id == id);
        }

        /// <summary>
        /// Translators for Translation, proofreaders for Proofreading; no member for other roles.
        /// </summary>
        public IEnumerable<ProjectTeamMember> GetMembersByRole(ProjectMemberRoles role)
        {
            switch (role)
            {
                case ProjectMemberRoles.Translation:
                    return Members.Where(m => m.IsTranslator);
                case ProjectMemberRoles.Proofreading:
                    return Members.Where(m => m.IsProofreader);
            }
            return Enumerable.Empty<ProjectTeamMember>();
        }

        /// <summary>
        /// Returns the translators whose work the proofreader reviews.
        /// </summary>
        public IEnumerable<ProjectTeamMember> GetTranslatorsOfProofreader(ProjectTeamMember proofreader)
        {
            return Members.Where(m => m.IsTranslator && m.Proofreader == proofreader.Id);
        }
    }
}
