using System;
using Elmebex.Wacs.Common.Util.Data;

// XmlFileManager keeps config.xml in the current user's registry: add an element, change an
// attribute, read both back. Then a WacsMessage fills in its message piece.
static class Program
{
    static void Main()
    {
        var files = new XmlFileManager { ApplicationName = "Data example" };
        var attributes = new XmlFileManager.StarXmlAttributeList { { "id", "1" }, { "name", "Front gate" } };
        files.SetElement("config.xml", "dvrs", new XmlFileManager.StarXmlElement("dvr", attributes));
        files.SetAttribute("config.xml", "server", "port", "9443");

        Console.WriteLine("dvr 1: {0}", files.GetElement("config.xml", "dvr", "id", "1").AttributeList["name"]);
        Console.WriteLine("server port: {0}", files.GetAttribute("config.xml", "server", "port"));

        var message = new WacsMessage(WacsMessage.MessageType.Information, "Door {door} opened");
        message.AddMessagePiece("{door}", "Front gate");
        Console.WriteLine(message.Message);
    }
}
