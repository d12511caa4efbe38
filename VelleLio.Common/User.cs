/*
 * Models an application user and converts its type and state enums to and from the numeric ids
 * stored in the database. UserBase holds only the id and name parts. User adds contact, company,
 * hierarchy and role data, and its constructor creates empty Company, Address and UserProductivity
 * objects so those references start non-null. The static helpers work in pairs: a value written
 * with UserType2DBId or UserState2DBId reads back through the matching DBId2 method. Values
 * outside the known set become -1 or Unknown.
 */
using System;
using System.Data;
using System.Text;

namespace VelleLio.Common
{
    [Serializable]
    public class UserBase
    {
        #region properties

        private long id;
        public long Id{get{return id;} set{id=value;}}

        private string firstName;
        public string FirstName{get{return firstName;} set{firstName=value;}}//Vorname
        
        private string lastName;
        public string LastName{get{return lastName;} set{lastName=value;}}    //Nachname
        
        /// <summary>
        /// Puts the last name first: last name Doe and first name Jan give "Doe Jan". A null or
        /// empty first name returns only the last name. The setter writes only LastName and leaves
        /// FirstName as it was, so reading Name afterwards can still append the old first name.
        /// </summary>
        public string Name
        {
            get
            {
                if(!String.IsNullOrEmpty(FirstName))
                    return LastName+" "+FirstName;
                else 
                    return LastName;
            }
            set{LastName=value;}
        }

        #endregion properties
    }

    #region User    

    [Serializable]
    public class User : UserBase
    {
        #region properties

        private UserType type;
        public UserType Type{get{return type;} set{type=value;}}

        private UserState state;
        public UserState State{get{return state;} set{state=value;}}

        private Address address;
        public Address Address{get{return address;} set{address=value;}}

        private Company company;
        public Company Company{get{return company;} set{company=value;}}

        private long? language;
        public long? Language{get{return language;} set{language=value;}}

        private string email;
        public string Email{get{return email;} set{email=value;}}

        /// <summary>
        /// Read-only alias of Email, so changing Email changes Login as well.
        /// </summary>
        public string Login { get { return Email; } }

        private string phone;
        public string Phone{get{return phone;} set{phone=value;}}

        private byte[] picture;
        public byte[] Picture{get{return picture;} set{picture=value;}}

        private User superior;
        public User Superior{get{return superior;} set{superior=value;}}

        private string position;
        public string Position{get{return position;} set{position=value;}}

        private UserProductivity productivity;
        public UserProductivity Productivity{get{return productivity;} set{productivity=value;}}

        private bool loggedIn;
        public bool LoggedIn { get { return loggedIn; } set { loggedIn = value; } }

        #endregion
        /// <summary>
        /// The nested objects are created here so callers can set their fields, such as Company
        /// ones, without a null check.
        /// </summary>
        public User()
        {
            LoggedIn = false;
            Type=UserType.Unknown;
            Company=new Company();
            Address=new Address();
            Productivity=new UserProductivity();
        }

        public override String ToString()
        {
            return String.Format("{0} - {1}", Id, Name);
        }

        /// <summary>
        /// Hashes the ASCII bytes of the text with SHA-1 and returns the 20-byte digest as a
        /// 28-character Base64 string. The result is deterministic, so equal inputs give equal
        /// strings and stored values can be compared directly. ASCIIEncoding writes any character
        /// above 127 as '?' before hashing, and a null argument throws from GetBytes.
        /// </summary>
        public static string EncryptPassword(string clearTextPassword)
        {
            System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create();
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            return Convert.ToBase64String(sha1.ComputeHash(encoding.GetBytes(clearTextPassword)));
        }

        /// <summary>
        /// Inverse of DBId2UserType. Unknown and any unlisted value return -1, which DBId2UserType
        /// maps back to Unknown, so a round trip never throws.
        /// </summary>
        public static Int64 UserType2DBId(UserType userType)
        {
            switch (userType)
            {
                case UserType.SystemAdministrator:
                    return 0;
                case UserType.AgencyAdministrator:
                    return 103;
                case UserType.AgencyProjectManager:
                    return 104;
                case UserType.AgencyTranslator:
                    return 105;
                case UserType.ClientAdministrator:
                    return 100;
                case UserType.ClientPowerUser:
                    return 101;
                case UserType.ClientUser:
                    return 102;
                case UserType.PersonalUser:
                    return 110;
                case UserType.TeamLeader:
                    return 107;
                case UserType.IndividualTranslator:
                    return 106;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Any id not listed, including -1 and negative values, yields UserType.Unknown rather than
        /// an exception.
        /// </summary>
        public static UserType DBId2UserType(Int64 dbId)
        {
            switch (dbId)
            {
                case 0:
                    return UserType.SystemAdministrator;
                case 100:
                    return UserType.ClientAdministrator;
                case 101:
                    return UserType.ClientPowerUser;
                case 102:
                    return UserType.ClientUser;
                case 103:
                    return UserType.AgencyAdministrator;
                case 104:
                    return UserType.AgencyProjectManager;
                case 105:
                    return UserType.AgencyTranslator;
                case 110:
                    return UserType.PersonalUser;
                case 107:
                    return UserType.TeamLeader;
                case 106:
                    return UserType.IndividualTranslator;
                default:
                    return UserType.Unknown;
            }
        }

        /// <summary>
        /// Any state other than Blocked or Normal returns -1.
        /// </summary>
        public static Int64 UserState2DBId(UserState userState)
        {
            switch (userState)
            {
                case UserState.Blocked:
                    return Constants.UserState_Blocked;
                case UserState.Normal:
                    return Constants.UserState_Normal;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The Constants values serve as case labels here, so they must be compile-time constants.
        /// An id that matches neither label gives Unknown.
        /// </summary>
        public static UserState DBId2UserState(Int64 dbId)
        {
            switch (dbId)
            {
                case Constants.UserState_Normal:
                    return UserState.Normal;
                case Constants.UserState_Blocked:
                    return UserState.Blocked;
                default:
                    return UserState.Unknown;
            }
        }
    }
    #endregion
}
