/*
 * Plain settable data for one store product: id, name, description, a price already formatted as
 * text, an image URI and a type.
 */
namespace GALVENO.WSANative.IAPStore
{
    using System;

    public class WSAProduct
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FormattedPrice { get; set; }
        public Uri ImageUri { get; set; }
        public string ProductType { get; set; }
    }
}
