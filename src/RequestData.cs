/*
 * Serializable list of requests, each holding a product id, a count and a product item id. The
 * serializer labels each member with the short key given in its ExtendedDataMember attribute.
 */
using GameDevWare.Serialization;
using System;
using System.Collections.Generic;

[Serializable]
[TypeSerializer(typeof(ExtendedSaveItemSerializer<RequestData>))]
public class RequestData
{
    [ExtendedDataMember("r")]
    public List<SRequest> requests = new List<SRequest>();

    [TypeSerializer(typeof(ExtendedSaveItemSerializer<SRequest>))]
    public class SRequest
    {
        [ExtendedDataMember("pid")]
        public int productId;
        [ExtendedDataMember("v")]
        public int productCount;
        [ExtendedDataMember("pItId")]
        public string productItemId;
    }
}
