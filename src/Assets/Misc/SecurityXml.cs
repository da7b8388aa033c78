/*
 * Turns an XML string into a SecurityElement tree by reading elements, attributes and text
 * recursively with XmlReader; parse errors are rethrown as XmlSyntaxException with the same
 * message.
 */
using System.IO;
using System.Security;
using System.Xml;

public static class SecurityXml
{
    public static SecurityElement FromString(string xml)
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.IgnoreComments = true;
        settings.IgnoreProcessingInstructions = true;
        settings.IgnoreWhitespace = true;
        // Comments, processing instructions, whitespace-only nodes and the DTD are skipped, so
        // only elements, attributes, text and CDATA reach Read.
        settings.DtdProcessing = DtdProcessing.Ignore;
        try
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                reader.MoveToContent();
                return Read(reader);
            }
        }
        catch (XmlException e)
        {
            throw new XmlSyntaxException(e.Message);
        }
    }

    private static SecurityElement Read(XmlReader reader)
    {
        SecurityElement element = new SecurityElement(reader.Name);
        // Taken before moving onto the attributes, which changes what the reader reports.
        bool empty = reader.IsEmptyElement;
        for (bool more = reader.MoveToFirstAttribute(); more; more = reader.MoveToNextAttribute())
            element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
        // From the last attribute, Read steps past the start tag to the first content node.
        reader.Read();
        if (empty)
            return element;
        string text = null;
        // Child elements consume their own end tags; text and CDATA are joined around children, so
        // <a>x<b/>y</a> gives text "xy" and one child b. Other node kinds are skipped.
        while (reader.NodeType != XmlNodeType.EndElement)
        {
            if (reader.NodeType == XmlNodeType.Element)
                element.AddChild(Read(reader));
            else
            {
                if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                    text += reader.Value;
                reader.Read();
            }
        }
        reader.Read();
        // An element with no text keeps Text null.
        if (text != null)
            element.Text = SecurityElement.Escape(text);
        return element;
    }
}
