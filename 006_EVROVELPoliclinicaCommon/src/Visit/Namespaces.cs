// Namespaces that IBussinessAccessLayer.cs and IllnessTalonProlongData.cs import with nothing used
// from them.
namespace SharedEntities.Visit { }
namespace EVROVEL.Policlinica.Common.Visit.Entities { }
