/// <summary>
/// HTTP status codes as the native callers see them; each member has its HTTP number, so a
/// System.Net.HttpStatusCode casts to the matching member.
/// </summary>
public enum HttpStatusCodeEnum
{
	OK = 200,
	Created = 201,
	NoContent = 204,
	BadRequest = 400,
	Unauthorized = 401,
	Forbidden = 403,
	NotFound = 404,
	Conflict = 409,
	InternalServerError = 500
}
