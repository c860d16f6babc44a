// Stands in for the SOAP project-collaboration service that 005_RalnoTo (the SDK) calls: its token
// service (STS/STS.svc) and its Enterprise, Site, Project, DocumentContainer and QueryList services
// (API/<Service>.svc), as SOAP 1.1 over HTTP on loopback, in the message shapes of the SDK's own
// contracts. Users, enterprises, sites, projects, document folders and documents are kept in
// memory, loaded from a seed document. Operations of these services it does not offer answer with
// a fault (NotOffered); the SDK's other services, and any other address or action, get a plain 404.
// The SOAP layer is an HttpListener that reads and writes the messages with the contracts' own
// WCF descriptions: Mono's ServiceHost leaves requests unanswered once several .svc endpoints
// share a port.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using D = RalnoTo.DocumentContainerService;
using E = RalnoTo.EnterpriseService;
using P = RalnoTo.ProjectService;
using Q = RalnoTo.QueryListService;
using S = RalnoTo.SiteService;
using T = RalnoTo.STSService;

namespace RalnoTo.Service
{
    public class CollaborationService : T.STScontract, E.IEnterprise, S.ISite, P.IProject, D.IDocumentContainer, Q.IQueryList
    {
        /// <summary>FaultInfo IDs: an unknown or expired token (the SDK's documents name 16777216), wrong credentials, an operation this stand-in does not offer.</summary>
        public const int InvalidToken = 16777216, InvalidCredentials = 16777217, NotOffered = 16777218;
        /// <summary>OperationResult IDs: 4000 is the one the SDK reads as success.</summary>
        public const int Ok = 4000, Refused = 4003, NotFound = 4004;
        private static readonly TimeSpan TokenLife = TimeSpan.FromMinutes(20);

        private class Node { public Guid ID, ParentID; public string Kind, Name, Description; public DateTime TimeStamp; }

        private readonly object _lock = new object();
        private readonly Dictionary<Guid, Node> _nodes = new Dictionary<Guid, Node>();
        private readonly Dictionary<string, KeyValuePair<Guid, string>> _users = new Dictionary<string, KeyValuePair<Guid, string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, KeyValuePair<Guid, DateTime>> _tokens = new Dictionary<string, KeyValuePair<Guid, DateTime>>();
        private readonly HttpListener _listener = new HttpListener();
        private readonly MessageEncoder _encoder = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8).CreateMessageEncoderFactory().Encoder;
        /// <summary>The contract each address answers for.</summary>
        private static readonly Dictionary<string, ContractDescription> Endpoints = new Dictionary<string, Type>
        {
            { "/STS/STS.svc", typeof(T.STScontract) }, { "/API/Enterprise.svc", typeof(E.IEnterprise) }, { "/API/Site.svc", typeof(S.ISite) },
            { "/API/Project.svc", typeof(P.IProject) }, { "/API/DocumentContainer.svc", typeof(D.IDocumentContainer) }, { "/API/QueryList.svc", typeof(Q.IQueryList) }
        }.ToDictionary(e => e.Key, e => ContractDescription.GetContract(e.Value));

        /// <summary>The address to give the SDK as its BaseURI setting.</summary>
        public Uri BaseAddress { get; private set; }

        /// <summary>
        /// Adds the users (User Name Password) and the nested Enterprise, Site, Project, Folder and
        /// Document elements of seed; an element's ID attribute, when given, becomes its ID.
        /// </summary>
        public void Load(XElement seed)
        {
            lock (_lock)
                foreach (XElement element in seed.Elements())
                    Add(element, Guid.Empty);
        }

        private void Add(XElement element, Guid parentID)
        {
            Guid id = element.Attribute("ID") == null ? Guid.NewGuid() : (Guid)element.Attribute("ID");
            string kind = element.Name.LocalName == "Folder" ? "DOCUMENTFOLDER" : element.Name.LocalName.ToUpperInvariant();
            if (kind == "USER")
            {
                _users[(string)element.Attribute("Name")] = new KeyValuePair<Guid, string>(id, (string)element.Attribute("Password"));
                return;
            }
            _nodes[id] = new Node { ID = id, ParentID = parentID, Kind = kind, Name = (string)element.Attribute("Name"), Description = (string)element.Attribute("Description"), TimeStamp = DateTime.UtcNow };
            foreach (XElement child in element.Elements())
                Add(child, id);
        }

        /// <summary>Answers on http://127.0.0.1:port/, on a free port when port is 0.</summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseAddress = new Uri("http://127.0.0.1:" + port + "/");
            _listener.Prefixes.Add(BaseAddress.ToString());
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        /// <summary>
        /// Runs the operation the SOAPAction names on the contract of the request's address: its
        /// request is read and its reply (or fault) written as that contract describes them.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            using (HttpListenerResponse response = context.Response)
            {
                ContractDescription contract;
                string action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
                OperationDescription operation = Endpoints.TryGetValue(context.Request.Url.AbsolutePath, out contract)
                    ? contract.Operations.FirstOrDefault(o => o.Messages[0].Action == action) : null;
                if (operation == null)
                {
                    response.StatusCode = 404;
                    return;
                }
                Message reply;
                try
                {
                    Message request = _encoder.ReadMessage(context.Request.InputStream, int.MaxValue, context.Request.ContentType);
                    reply = Reply(operation, operation.SyncMethod.Invoke(this, Arguments(operation, request)));
                }
                catch (Exception e)
                {
                    FaultException fault = (e as TargetInvocationException)?.InnerException as FaultException ?? new FaultException(e.GetBaseException().Message);
                    reply = Message.CreateMessage(MessageVersion.Soap11, fault.CreateMessageFault(), operation.Faults[0].Action);
                    response.StatusCode = 500;
                }
                response.ContentType = _encoder.ContentType;
                _encoder.WriteMessage(reply, response.OutputStream);
            }
        }

        /// <summary>The message contract read from the request, or the wrapped parameters of an RPC-style operation.</summary>
        private static object[] Arguments(OperationDescription operation, Message request)
        {
            ParameterInfo[] parameters = operation.SyncMethod.GetParameters();
            if (parameters.Length == 1 && parameters[0].ParameterType.IsDefined(typeof(MessageContractAttribute), false))
                return new[] { TypedMessageConverter.Create(parameters[0].ParameterType, operation.Messages[0].Action).FromMessage(request) };
            XmlDictionaryReader body = request.GetReaderAtBodyContents();
            body.ReadStartElement();
            return parameters.Select(p => new DataContractSerializer(p.ParameterType, p.Name, operation.DeclaringContract.Namespace).ReadObject(body)).ToArray();
        }

        private static Message Reply(OperationDescription operation, object result)
        {
            string action = operation.Messages[1].Action;
            if (operation.SyncMethod.ReturnType.IsDefined(typeof(MessageContractAttribute), false))
                return TypedMessageConverter.Create(operation.SyncMethod.ReturnType, action).ToMessage(result, MessageVersion.Soap11);
            XDocument body = new XDocument();
            using (XmlWriter writer = body.CreateWriter())
            {
                writer.WriteStartElement(operation.Name + "Response", operation.DeclaringContract.Namespace);
                if (operation.SyncMethod.ReturnType != typeof(void))
                    new DataContractSerializer(operation.SyncMethod.ReturnType, operation.Name + "Result", operation.DeclaringContract.Namespace).WriteObject(writer, result);
                writer.WriteEndElement();
            }
            return Message.CreateMessage(MessageVersion.Soap11, action, body.CreateReader());
        }

        #region Tokens

        public string Issue(string Username, string Password, string Digest, Guid ApplicationID)
        {
            lock (_lock)
            {
                KeyValuePair<Guid, string> user;
                if (Username == null || !_users.TryGetValue(Username, out user) || user.Value != Password)
                    throw Fault<T.FaultInfo>(InvalidCredentials, "Unknown user name or wrong password.");
                string token = Guid.NewGuid().ToString("N");
                _tokens[token] = new KeyValuePair<Guid, DateTime>(user.Key, DateTime.UtcNow + TokenLife);
                return token;
            }
        }

        public bool Validate(string STSToken)
        {
            KeyValuePair<Guid, DateTime> session;
            lock (_lock)
                return STSToken != null && _tokens.TryGetValue(STSToken, out session) && session.Value > DateTime.UtcNow;
        }

        public void Renew(string STSToken)
        {
            lock (_lock)
                _tokens[STSToken] = new KeyValuePair<Guid, DateTime>(Check<T.FaultInfo>(STSToken), DateTime.UtcNow + TokenLife);
        }

        public void Cancel(string STSToken)
        {
            lock (_lock)
                _tokens.Remove(STSToken);
        }

        public T.UserInfo RetrieveUserProfileInfo(string STSToken)
        {
            lock (_lock)
                return new T.UserInfo { ID = Check<T.FaultInfo>(STSToken) };
        }

        /// <summary>The user a valid token was issued to; any other token is refused with a fault.</summary>
        private Guid Check<TFault>(string token) where TFault : Contracts.FaultInfo, new()
        {
            if (!Validate(token))
                throw Fault<TFault>(InvalidToken, "The token is not valid or has expired.");
            return _tokens[token].Key;
        }

        private static FaultException<TFault> Fault<TFault>(int id, string message) where TFault : Contracts.FaultInfo, new()
        {
            return new FaultException<TFault>(new TFault { ID = id, Message = message }, message);
        }

        #endregion

        #region Helpers

        private static TResult Result<TResult>(int index, Guid id, int code, string message = null) where TResult : Contracts.OperationResult, new()
        {
            return new TResult { ID = code, IndexInBatch = index, ObjectID = id, Success = code == Ok, Message = message ?? (code == Ok ? "OK" : code == NotFound ? "Not found." : "Refused.") };
        }

        private Node Find(Guid id, string kind)
        {
            Node node;
            return _nodes.TryGetValue(id, out node) && node.Kind == kind ? node : null;
        }

        private TEnum ParentType<TEnum>(Node node)
        {
            return (TEnum)Enum.Parse(typeof(TEnum), _nodes[node.ParentID].Kind);
        }

        /// <summary>
        /// One result per ID, IndexInBatch pointing into infos; no IDs means every node of the kind.
        /// </summary>
        private TResult[] Read<TFault, TResult, TInfo>(string token, Guid[] ids, string kind, Func<Node, TInfo> info, out TInfo[] infos)
            where TFault : Contracts.FaultInfo, new() where TResult : Contracts.OperationResult, new()
        {
            lock (_lock)
            {
                Check<TFault>(token);
                if (ids == null || ids.Length == 0)
                    ids = _nodes.Values.Where(n => n.Kind == kind).Select(n => n.ID).ToArray();
                infos = new TInfo[ids.Length];
                TResult[] results = new TResult[ids.Length];
                for (int i = 0; i < ids.Length; i++)
                {
                    Node node = Find(ids[i], kind);
                    if (node != null)
                        infos[i] = info(node);
                    results[i] = Result<TResult>(i, ids[i], node == null ? NotFound : Ok);
                }
                return results;
            }
        }

        #endregion

        #region Enterprises, sites, projects

        public E.EnterpriseMessageResponse Retrieve(E.IDMessageRequest request)
        {
            E.EnterpriseInfo[] infos;
            E.OperationResult[] results = Read<E.FaultInfo, E.OperationResult, E.EnterpriseInfo>(request.Token, request.IDs, "ENTERPRISE",
                n => new E.EnterpriseInfo { ID = n.ID, Name = n.Name, Description = n.Description, ParentID = n.ParentID, TimeStamp = n.TimeStamp }, out infos);
            return new E.EnterpriseMessageResponse { OperationResults = results, EnterpriseInfos = infos };
        }

        public S.SiteMessageResponse Retrieve(S.IDMessageRequest request)
        {
            S.SiteInfo[] infos;
            S.OperationResult[] results = Read<S.FaultInfo, S.OperationResult, S.SiteInfo>(request.Token, request.IDs, "SITE",
                n => new S.SiteInfo { ID = n.ID, Name = n.Name, Description = n.Description, ParentID = n.ParentID, TimeStamp = n.TimeStamp }, out infos);
            return new S.SiteMessageResponse { OperationResults = results, SiteInfos = infos };
        }

        public S.MessageResponse Create(S.SiteMessageRequest request) { throw Fault<S.FaultInfo>(NotOffered, "Site Create is not offered here."); }
        public S.MessageResponse Update(S.SiteMessageRequest request) { throw Fault<S.FaultInfo>(NotOffered, "Site Update is not offered here."); }
        public S.MessageResponse Delete(S.IDMessageRequest request) { throw Fault<S.FaultInfo>(NotOffered, "Site Delete is not offered here."); }
        public S.SiteMessageResponse RetrieveDefaultInfo(S.IDMessageRequest request) { throw Fault<S.FaultInfo>(NotOffered, "Site RetrieveDefaultInfo is not offered here."); }

        public P.ProjectMessageResponse Retrieve(P.IDMessageRequest request)
        {
            P.ProjectInfo[] infos;
            P.OperationResult[] results = Read<P.FaultInfo, P.OperationResult, P.ProjectInfo>(request.Token, request.IDs, "PROJECT",
                n => new P.ProjectInfo { ID = n.ID, Name = n.Name, Description = n.Description, ParentID = n.ParentID, ParentType = ParentType<P.ProjectParentType>(n), TimeStamp = n.TimeStamp }, out infos);
            return new P.ProjectMessageResponse { OperationResults = results, ProjectInfos = infos };
        }

        public P.MessageResponse Create(P.ProjectMessageRequest request) { throw Fault<P.FaultInfo>(NotOffered, "Project Create is not offered here."); }
        public P.MessageResponse Update(P.ProjectMessageRequest request) { throw Fault<P.FaultInfo>(NotOffered, "Project Update is not offered here."); }
        public P.MessageResponse Delete(P.IDMessageRequest request) { throw Fault<P.FaultInfo>(NotOffered, "Project Delete is not offered here."); }
        public P.ProjectMessageResponse RetrieveDefaultInfo(P.ProjectIDMessageRequest request) { throw Fault<P.FaultInfo>(NotOffered, "Project RetrieveDefaultInfo is not offered here."); }

        #endregion

        #region Document folders

        public D.DocumentContainerMessageResponse Retrieve(D.IDMessageRequest request)
        {
            D.DocumentContainerInfo[] infos;
            D.OperationResult[] results = Read<D.FaultInfo, D.OperationResult, D.DocumentContainerInfo>(request.Token, request.IDs, "DOCUMENTFOLDER",
                n => new D.DocumentContainerInfo { ID = n.ID, Name = n.Name, Description = n.Description, ParentID = n.ParentID, ParentType = ParentType<D.DocumentContainerParentType>(n), TimeStamp = n.TimeStamp }, out infos);
            return new D.DocumentContainerMessageResponse { OperationResults = results, DocumentContainerInfos = infos };
        }

        public D.DocumentContainerMessageResponse RetrieveDefaultInfo(D.DocumentContainerIDMessageRequest request)
        {
            lock (_lock)
            {
                Check<D.FaultInfo>(request.Token);
                D.DocumentContainerInfo[] infos = new D.DocumentContainerInfo[request.IDs.Length];
                D.OperationResult[] results = new D.OperationResult[infos.Length];
                for (int i = 0; i < infos.Length; i++)
                {
                    bool found = Find(request.IDs[i].Key, request.IDs[i].Value.ToString()) != null;
                    infos[i] = found ? new D.DocumentContainerInfo { ParentID = request.IDs[i].Key, ParentType = request.IDs[i].Value } : null;
                    results[i] = Result<D.OperationResult>(i, request.IDs[i].Key, found ? Ok : NotFound);
                }
                return new D.DocumentContainerMessageResponse { OperationResults = results, DocumentContainerInfos = infos };
            }
        }

        /// <summary>Adds each folder under its parent, which must be of the folder's ParentType.</summary>
        public D.MessageResponse Create(D.DocumentContainerMessageRequest request)
        {
            return Each(request.Token, request.DocumentContainerInfos, (info, i) =>
            {
                if (Find(info.ParentID, info.ParentType.ToString()) == null)
                    return Result<D.OperationResult>(i, Guid.Empty, NotFound, "No " + info.ParentType + " " + info.ParentID + ".");
                Node node = new Node { ID = Guid.NewGuid(), ParentID = info.ParentID, Kind = "DOCUMENTFOLDER", Name = info.Name, Description = info.Description, TimeStamp = DateTime.UtcNow };
                _nodes[node.ID] = node;
                return Result<D.OperationResult>(i, node.ID, Ok);
            });
        }

        public D.MessageResponse Update(D.DocumentContainerMessageRequest request)
        {
            return Each(request.Token, request.DocumentContainerInfos, (info, i) =>
            {
                Node node = Find(info.ID, "DOCUMENTFOLDER");
                if (node != null)
                {
                    node.Name = info.Name;
                    node.Description = info.Description;
                    node.TimeStamp = DateTime.UtcNow;
                }
                return Result<D.OperationResult>(i, info.ID, node == null ? NotFound : Ok);
            });
        }

        /// <summary>Removes each folder with everything in it.</summary>
        public D.MessageResponse Delete(D.IDMessageRequest request)
        {
            return Each(request.Token, request.IDs, (id, i) =>
            {
                Node node = Find(id, "DOCUMENTFOLDER");
                if (node != null)
                    Remove(id);
                return Result<D.OperationResult>(i, id, node == null ? NotFound : Ok);
            });
        }

        private D.MessageResponse Each<TItem>(string token, TItem[] items, Func<TItem, int, D.OperationResult> one)
        {
            lock (_lock)
            {
                Check<D.FaultInfo>(token);
                return new D.MessageResponse { OperationResults = items.Select(one).ToArray() };
            }
        }

        private void Remove(Guid id)
        {
            foreach (Node child in _nodes.Values.Where(n => n.ParentID == id).ToList())
                Remove(child.ID);
            _nodes.Remove(id);
        }

        #endregion

        #region Query lists

        /// <summary>
        /// The nodes in the search context (below it too when recursive) that match every
        /// "(Field,Operator,Value)" term of the search string; a 4-part term
        /// "(Field,Revision,Operator,Value)" reads the same. Fields: ID, ParentID, Type, Name,
        /// Description; operators: Equals, Contains (case is ignored).
        /// </summary>
        public Q.QueryListMessageResponse Retrieve(Q.QueryListMessageRequest request)
        {
            Q.QueryListRequestInfo query = request.QueryListRequestInfo;
            lock (_lock)
            {
                Check<Q.FaultInfo>(request.Token);
                List<Func<Node, bool>> terms = new List<Func<Node, bool>>();
                foreach (Match term in Regex.Matches(query.SearchString ?? "", @"\(([^()]*)\)"))
                {
                    string[] parts = term.Groups[1].Value.Split(',').Select(p => p.Trim()).ToArray();
                    string field = parts[0], op = parts.Length > 2 ? parts[parts.Length - 2] : "", value = parts[parts.Length - 1];
                    if (!Fields.Contains(field) || (op != "Equals" && op != "Contains"))
                        return Rows(query.SearchContext, new Node[0], Refused, "Unsupported term " + term.Value + ".");
                    terms.Add(n => op == "Equals" ? String.Equals(Field(n, field), value, StringComparison.OrdinalIgnoreCase)
                                                  : (Field(n, field) ?? "").IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                return Rows(query.SearchContext, Below(query.SearchContext, query.RecursiveSearch).Where(n => terms.All(t => t(n))), Ok, null);
            }
        }

        /// <summary>Every node below the context.</summary>
        public Q.QueryListMessageResponse RetrieveTree(Q.IDMessageRequest request)
        {
            Guid context = request.IDs == null || request.IDs.Length == 0 ? Guid.Empty : request.IDs[0];
            lock (_lock)
            {
                Check<Q.FaultInfo>(request.Token);
                return Rows(context, Below(context, true), Ok, null);
            }
        }

        public Q.QueryListMessageResponse RetrieveCalendarItems(Q.QueryListCalendarItemsMessageRequest request)
        {
            throw Fault<Q.FaultInfo>(NotOffered, "RetrieveCalendarItems is not offered here.");
        }

        private IEnumerable<Node> Below(Guid context, bool recursive)
        {
            foreach (Node node in _nodes.Values.Where(n => n.ParentID == context).ToList())
            {
                yield return node;
                if (recursive)
                    foreach (Node below in Below(node.ID, true))
                        yield return below;
            }
        }

        /// <summary>The fields a search term may name; each row gives the first four.</summary>
        private static readonly string[] Fields = { "ID", "ParentID", "Type", "Name", "Description" };

        private static string Field(Node node, string field)
        {
            switch (field)
            {
                case "ID": return node.ID.ToString();
                case "ParentID": return node.ParentID.ToString();
                case "Type": return node.Kind;
                case "Name": return node.Name;
                case "Description": return node.Description;
                default: return null;
            }
        }

        private static Q.QueryListMessageResponse Rows(Guid context, IEnumerable<Node> nodes, int code, string message)
        {
            return new Q.QueryListMessageResponse
            {
                OperationResults = new[] { Result<Q.OperationResult>(0, context, code, message) },
                QueryListResponseInfo = new Q.QueryListResponseInfo
                {
                    Rows = nodes.Select(n => new Q.QueryListResponseRowInfo { Fields = Fields.Take(4).Select(c => new Q.Field { Name = c, Value = Field(n, c) }).ToArray() }).ToArray()
                }
            };
        }

        #endregion
    }
}
