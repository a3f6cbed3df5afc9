// Stand-in for a MySQL/MariaDB Entity Framework 6 provider, which NuGet does not serve:
// the store types that the models' .ssdl files use, and their EDM types.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace MySqlEntityProvider
{
    public sealed class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "5.7";

        /// <summary>
        /// Declares only int and varchar, so GetStoreType throws for other EDM types such as
        /// DateTime or Decimal, which the MySQL EF6 provider maps to store types.
        /// </summary>
        const string Manifest =
            "<ProviderManifest Namespace=\"MySql\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>" +
            "<Type Name=\"int\" PrimitiveTypeKind=\"Int32\" />" +
            "<Type Name=\"varchar\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Minimum=\"1\" Maximum=\"65535\" DefaultValue=\"255\" Constant=\"false\" />" +
            "<Unicode DefaultValue=\"true\" Constant=\"true\" />" +
            "<FixedLength DefaultValue=\"false\" Constant=\"true\" />" +
            "</FacetDescriptions></Type>" +
            "</Types><Functions /></ProviderManifest>";

        public MySqlProviderManifest()
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            PrimitiveType edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            if (edmType.PrimitiveTypeKind == PrimitiveTypeKind.String)
                return TypeUsage.CreateStringTypeUsage(edmType, true, false);
            return TypeUsage.CreateDefaultTypeUsage(edmType);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            switch (((PrimitiveType)edmType.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int"]);
                case PrimitiveTypeKind.String:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"]);
                default:
                    throw new NotSupportedException(edmType.EdmType.Name);
            }
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Throws for every request, where the MySQL provider returns its schema definitions.
            throw new NotSupportedException(informationType);
        }
    }
}
