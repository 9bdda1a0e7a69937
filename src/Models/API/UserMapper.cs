/*
 * Select mapper that projects a Utilisateur into a UserViewModel as an expression tree, so a query
 * provider can translate it. Role is never assigned and stays null.
 */
using Dravotra.CreSus.Core.Models.Models.Entities;
using Nabu.Data.Querying;
using System;
using System.Linq.Expressions;

namespace Dravotra.CreSus.Core.Models.Models.Api
{
    public class UserMapper : ISelectMapper<Utilisateur, UserViewModel>
    {
        public Expression<Func<Utilisateur, UserViewModel>> Mapper =>
            u => new UserViewModel()
            {
                Id = u.Id,
                Nom = u.Nom,
                Prenom = u.Prenom,
                Email = u.Email,
                Agence = u.Agence,
            };
    }


}
