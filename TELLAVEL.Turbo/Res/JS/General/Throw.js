// Throws an error with the message.
function Throw(message)
{
	throw new Error(message);
}
