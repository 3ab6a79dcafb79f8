using System;
using System.Collections.Generic;
using LorvaVia.Model.DtoModel;
using LorvaVia.Model.Responses;
using LorvaVia.Properties;

namespace LorvaVia.Model
{
    /// <summary>
    /// The model with information about current user and his/hers entrusted persons
    /// </summary>
    public class Users
    {

        /// <summary>
        /// Filled only by the constructors; the reference is readonly, but its contents can still
        /// change.
        /// </summary>
        public readonly List<Zastup> entrustPersons;
        public AuthToken tokens{ get; set; }

        public User Current { get; set; }

        /// <summary>
        /// Create new model with not logged in user
        /// </summary>
        public Users()
        {
            // userId stays -1 through the two-argument User constructor, so an unsigned-in user
            // can be told apart from a signed-in one.
            Current = new User("Nepřihlášený", "uživatel");
            tokens = new AuthToken();
            entrustPersons = new List<Zastup>();
        }


        /// <param name="entrustPersons">entrust persons</param>
        /// <param name="tokens">auth tokens</param>
        public Users(IList<Zastup> entrustPersons, AuthToken tokens)
        {
            this.tokens = tokens;
            var firstName = Resources.Unknown;
            var surname = Resources.User;
            var userId = 0;
            var birthYear = 0;

            // With an empty list the current user keeps the Unknown/User resource names and id 0.
            if (entrustPersons.Count > 0)
            {
                var zastup = entrustPersons[0];
                
               // Expects "first last"; a name without a space gives an empty surname, and extra
               // words past the second are dropped.
               var name = zastup.jmenoPrijmeni.Split(' ');
               firstName = name[0];
               surname = name.Length > 1 ? name[1] : string.Empty;
                userId = zastup.IdZastup;
                birthYear = zastup.rokNarozeni;
            }

            Current = new User(firstName, surname, userId, birthYear);

            // Entries are copied into a new list so that later changes to the caller's list do not
            // reach this model.
            this.entrustPersons = new List<Zastup>();
            foreach (var zastup in entrustPersons)
            {
                this.entrustPersons.Add(zastup);
            }
        }

        /// <summary>
        /// Change current user.
        /// </summary>
        /// <param name="user">logged in user</param>
        internal void ChangeUser(User user)
        {
            // A fresh User is built, so the timeout and the Exists flags of the passed user are
            // not carried over.
            Current = new User(user.name, user.surname, user.userId, user.birthYear);
        }

        /// <summary>
        /// Change current user.
        /// </summary>
        /// <param name="zastup">entrusted person</param>
        internal void ChangeUserFromEntrustedPeople(Zastup zastup)
        {
            // Same "first last" split as the constructor; a single-word name has no surname.
            var name = zastup.jmenoPrijmeni.Split(' ');
            Current = new User(name[0], name.Length > 1 ? name[1] : string.Empty, zastup.IdZastup, zastup.rokNarozeni);
        }
    }

    /// <summary>
    /// Plain holder for the displayed user; userTimeout is left at its default by both
    /// constructors.
    /// </summary>
    public class User
    {
        public string name{ get; set; }
        public string surname{ get; set; }
        public int userId { get; set; }
        public int birthYear { get; set; }
        public DateTime userTimeout { get; set; }
        public InMemoryChecks Exists { get; set; }

        /// <summary>
        /// Create new not logged in user model.
        /// </summary>
        /// <param name="name">user name</param>
        /// <param name="surname">user surname</param>
        public User(string name, string surname)
        {
            this.name = name;
            this.surname = surname;
            userId = -1;
            birthYear = 0;
            Exists = new InMemoryChecks();
        }

        /// <summary>
        /// Create new user model.
        /// </summary>
        /// <param name="name">user name</param>
        /// <param name="surname">user surname</param>
        /// <param name="id">user id</param>
        /// <param name="birthYear">user birth year</param>
        public User(string name, string surname, int id, int birthYear)
        {
            this.name = name;
            this.surname = surname;
            this.birthYear = birthYear;
            userId = id;
            Exists = new InMemoryChecks();
        }
    }
    // Add info about avaible methods for user.
    public class InMemoryChecks
    {
        public bool IsPrukaz{ get; set; }
        public bool IsOsobniUcet{ get; set; }
        public bool IsPrehledy{ get; set; }   
    }

}
