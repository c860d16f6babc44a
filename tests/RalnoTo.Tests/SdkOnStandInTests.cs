using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using RalnoTo.Service;
using Xunit;

namespace RalnoTo.Tests
{
    /// <summary>
    /// The SDK's jobs through its Sdk* classes against the collaboration-service stand-in, reached
    /// through the SDK's BaseURI app setting with UseHTTPSForServices off.
    /// </summary>
    public class SdkOnStandInTests : IClassFixture<SdkOnStandInTests.StandIn>
    {
        private const string User = "alice", Password = "s3cret";
        private static readonly Guid EnterpriseID = new Guid("8a5b4d8e-0a39-4c53-9d43-1a8f0f3f0001"), SiteID = new Guid("8a5b4d8e-0a39-4c53-9d43-1a8f0f3f0002"),
            ProjectID = new Guid("8a5b4d8e-0a39-4c53-9d43-1a8f0f3f0003"), FolderID = new Guid("8a5b4d8e-0a39-4c53-9d43-1a8f0f3f0004");

        /// <summary>The stand-in on a free loopback port, and an SDK domain whose BaseURI names it.</summary>
        public sealed class StandIn : IDisposable
        {
            public readonly CollaborationService Service = new CollaborationService();
            public readonly SdkDomain Sdk;

            public StandIn()
            {
                Service.Load(XElement.Parse($@"<Seed><User Name='{User}' Password='{Password}' />
                    <Enterprise ID='{EnterpriseID}' Name='Harbour Group'><Site ID='{SiteID}' Name='North Quay'><Project ID='{ProjectID}' Name='Terminal 2'>
                    <Folder ID='{FolderID}' Name='Drawings'><Document Name='A-1001 Ground floor plan' /></Folder></Project></Site></Enterprise></Seed>"));
                Service.Start(0);
                Sdk = new SdkDomain("BaseURI", Service.BaseAddress.ToString());
            }

            public void Dispose()
            {
                Sdk.Dispose();
                Service.Stop();
            }
        }

        private readonly StandIn _standIn;

        public SdkOnStandInTests(StandIn standIn)
        {
            _standIn = standIn;
        }

        private static string SignIn()
        {
            SdkUtilities.UseHTTPSForServices = false;
            return SdkAuthentication.GetToken(User, Password, "secret", Guid.NewGuid());
        }

        [Fact]
        public void SignInGivesATokenForTheUser()
        {
            _standIn.Sdk.Run(() =>
            {
                string token = SignIn();
                SdkAuthentication.RenewToken(token);

                Assert.True(SdkAuthentication.ValidateToken(token));
                Assert.NotEqual(Guid.Empty, SdkAuthentication.RetrieveLoggedInProfileInformation(token).ID);
                Assert.False(SdkAuthentication.ValidateToken("not-a-token"));
            });
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            _standIn.Sdk.Run(() =>
            {
                SdkUtilities.UseHTTPSForServices = false;
                var fault = Assert.Throws<FaultException<STSService.FaultInfo>>(() => SdkAuthentication.GetToken(User, "guess", "secret", Guid.NewGuid()));
                Assert.Equal(CollaborationService.InvalidCredentials, fault.Detail.ID);
            });
        }

        [Fact]
        public void UnknownTokenIsRefused()
        {
            _standIn.Sdk.Run(() =>
            {
                SdkUtilities.UseHTTPSForServices = false;
                var fault = Assert.Throws<FaultException<DocumentContainerService.FaultInfo>>(() => SdkDocumentContainer.Retrieve("not-a-token", new List<Guid> { FolderID }));
                Assert.Equal(CollaborationService.InvalidToken, fault.Detail.ID);
            });
        }

        [Fact]
        public void ReadsEnterpriseSiteAndProject()
        {
            _standIn.Sdk.Run(() =>
            {
                string token = SignIn();

                Assert.Equal("Harbour Group", new SdkEnterprise(token, EnterpriseID).Name);
                SdkSite site = new SdkSite(SiteID, SdkSite.IDType.ExistingSite, token);
                Assert.Equal("North Quay", site.Name);
                Assert.Equal(EnterpriseID, site.ParentID);
                SdkProject project = new SdkProject(ProjectID, SdkProject.IDType.ExistingProject, token);
                Assert.Equal("Terminal 2", project.Name);
                Assert.Equal(ProjectService.ProjectParentType.SITE, project.ParentType);
            });
        }

        [Fact]
        public void TreeHoldsEverythingBelowTheEnterprise()
        {
            _standIn.Sdk.Run(() =>
            {
                SdkResult tree = SdkQueryList.RetrieveTree(EnterpriseID, SignIn());

                Assert.True(tree.Success);
                Assert.Equal(new[] { "SITE North Quay", "PROJECT Terminal 2", "DOCUMENTFOLDER Drawings", "DOCUMENT A-1001 Ground floor plan" },
                    SdkQueryList.ResponseToDictionary((QueryListService.QueryListResponseInfo)tree.ResultObject).Select(row => row["Type"] + " " + row["Name"]));
            });
        }

        [Fact]
        public void FolderIsCreatedFoundRenamedAndDeleted()
        {
            _standIn.Sdk.Run(() =>
            {
                string token = SignIn();
                SdkDocumentContainer folder = new SdkDocumentContainer(token) { Name = "Issued", ParentID = ProjectID };
                Assert.True(folder.Save().Success);

                SdkDocumentContainer read = new SdkDocumentContainer(folder.ID, SdkDocumentContainer.IDType.ExistingDocContainer, token);
                Assert.Equal("Issued", read.Name);
                Assert.Equal(ProjectID, read.ParentID);

                SdkResult found = SdkQueryList.Search("(Name,Equals,issued)", ProjectID, true, true, token);
                Assert.Equal(new[] { folder.ID.ToString() }, SdkQueryList.ResponseToDictionary((QueryListService.QueryListResponseInfo)found.ResultObject).Select(row => row["ID"]));

                read.Name = "Issued for construction";
                Assert.True(read.Save().Success);
                Assert.Equal("Issued for construction", new SdkDocumentContainer(folder.ID, SdkDocumentContainer.IDType.ExistingDocContainer, token).Name);

                Assert.True(read.Delete().Success);
                Assert.False(SdkDocumentContainer.Retrieve(token, new List<Guid> { folder.ID })[0].Success);
            });
        }

        [Fact]
        public void FolderKeepsItsOwnSessionWhenAnotherEnds()
        {
            _standIn.Sdk.Run(() =>
            {
                SdkDocumentContainer folder = new SdkDocumentContainer(SignIn()) { Name = "Markups", ParentID = ProjectID };
                string other = SignIn();
                new SdkDocumentContainer(other);
                SdkAuthentication.CancelToken(other);

                Assert.True(folder.Save().Success);
                Assert.True(folder.Delete().Success);
            });
        }

        [Fact]
        public void ContainerWithoutSubcontainersListsNone()
        {
            _standIn.Sdk.Run(() => Assert.Empty(new SdkPersonalContainer(SignIn()).SubContainers));
        }
    }
}
