/*
 * Hands out new connection objects built from static connection strings, and reads one setting
 * from an XML file. LeerDatosConeccion walks the file with a forward-only reader. It remembers the
 * last element name seen so that each text node can be tied to it. It returns the nuevaBase text,
 * or an empty string on failure.
 */
using System;
using MetroFramework;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Xml;

namespace zenviBex
{
    public partial class D_GeneralBD
    {

        #region METODOS PUBLICOS

       /// <summary>
       /// Returns an unopened connection, and the caller must open and dispose it.
       /// </summary>
       public static  SqlConnection CreateConnection()      //---CONECTA A SQL-------
        {
            SqlConnection conn = new SqlConnection(dbConnStr);
            return conn;
        }

        public static OleDbConnection CreateConnectionMdb()      //--CONECTA A TABLAS MODIFICADAS-------
        {
            OleDbConnection conn = new OleDbConnection(dbConnStr);
            return conn;
        }

       static   String path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
           static  String Path ="c:\\EvveliaRepuestos\\saasroncal.sqlite";
           static String dbConnStr = "Data Source=" + Path + ";Version=3;New=True;Compress=True;";

       public static SQLiteConnection CreateConnectionLite()      //--CONECTA A SQLITE ACTUAL-------
        {
            SQLiteConnection conn = new SQLiteConnection(dbConnStr);
            return conn;
        }


        public static string LeerDatosConeccion()
        {
            XmlTextReader textReader = null;
            try
            {

                String aux = "";
                string xmlpath = @"c://Actualizador//Datosconeccion.xml";
                textReader = new XmlTextReader(xmlpath);
                // Ignoring DTDs and clearing the resolver keeps the reader from fetching external
                // entities referenced by the file.
                textReader.DtdProcessing = DtdProcessing.Ignore;
                textReader.XmlResolver = null;
                textReader.MoveToContent();
                String elementName = "";
                // When the root element is not configuracion, the loop is skipped and the empty
                // default is returned.
                if ((textReader.NodeType == XmlNodeType.Element) && (textReader.Name == "configuracion"))
                {

                    while (textReader.Read())
                    {

                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            elementName = textReader.Name;
                        }
                        else
                        {

                            // If node type is a text
                            if ((textReader.NodeType == XmlNodeType.Text) && (textReader.HasValue))
                            {
                                switch (elementName)
                                {
                                    case "nuevaBase":
                                        // A later nuevaBase text overwrites an earlier one, so two
                                        // nuevaBase elements holding A then B yield B.
                                        aux = textReader.Value;
                                        break;


                                }
                            }
                        }
                    }
                }

                textReader.Close();



                return aux;


            }
            catch (Exception)
            {
                // A missing file or malformed XML ends up here, and the empty string tells the
                // caller that no value was read.
                if (textReader != null)
                    textReader.Close();
                return "";
            }
        }

            #endregion
    }
}
