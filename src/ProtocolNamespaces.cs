// Namespaces of the client-server protocol library, named only in using lines (BtnSendKeronStar, InvenItem, ItemID,
// GameMail, SubCharItem); no type of theirs is used.
namespace ClientCommon { }
namespace Network { }
namespace ProtocolData { }
