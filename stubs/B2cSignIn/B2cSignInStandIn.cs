// Stand-in for the Azure AD B2C sign-in service (not rebuilt): hands out an unsigned token with the claims that SecurityInfo reads.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;

public static class B2cSignInStandIn
{
    /// <summary>
    /// An unsigned JWT holding the given claims ("type=value" pairs), valid until expires.
    /// </summary>
    public static string IssueToken(DateTime expires, params string[] claims)
    {
        var token = new JwtSecurityToken(issuer: "b2c-sign-in-stand-in", claims: claims.Select(c => new Claim(c.Split('=')[0], c.Substring(c.IndexOf('=') + 1))),
            notBefore: expires.AddHours(-2), expires: expires);
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    /// <summary>
    /// B2cSignInStandIn.exe minutes claim=value ...: prints a token valid for that many minutes.
    /// </summary>
    static void Main(string[] args)
    {
        Console.WriteLine(IssueToken(DateTime.UtcNow.AddMinutes(double.Parse(args[0])), args.Skip(1).ToArray()));
    }
}
