// Stand-in for the program's credentials of a signed-in user; sign-in is not part of this component.
namespace TrackIt.Core.Credential
{
    /// <summary>
    /// The credentials of a user, handed to the services and database sessions opened for that
    /// user. Null stands for a session opened without a user. No member of it is read here.
    /// </summary>
    public class SecurityCredentials
    {
    }
}
