/// <summary>
/// Kinds of node a key can stand for, top level to message.
/// </summary>
internal enum KeyAbstractionType
{
    TopLevel,
    Messenger,
    Profile,
    Contact,
    Message,
    MessengerDesignation
}
