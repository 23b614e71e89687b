// Written from the callers: the code names the type only, no member.
namespace Project.Enums.SocialApp
{
    public enum SocialAppEnum
    {
    }
}
