/*
 * Holds the header data of a project report: its author, its client, and the project's name,
 * number, location, description and staff entries. Each string property wraps a private field, and
 * its ScAttribute gives a dotted path such as Author.Name that matches the scdata paths written in
 * the summaries. The two Address properties carry no attribute. Each is built on first read from
 * this object's Name and a prefix, then kept until a setter replaces it. SupervisorName is the
 * only string property without an ScAttribute.
 */
#region Header
using System;
using System.Xml.Serialization;

using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
#endregion
namespace calnoVio.Report.Model {
  /// <summary>
  /// Built through the base with its name and true, as Stream is; the Name that the address getters
  /// pass on comes from that base.
  /// </summary>
  public class SuperChemsProject : ReadonlyObject {

    /// <summary>
    /// Empty, unlike Stream's flow, so theUnitSystem reports no unit system here; no property of
    /// this class holds a Quantity.
    /// </summary>
    private const string modelUnitSystem = "";

    /// <summary>
    /// Each backing field stays null until its setter runs, so an unset entry reads as null.
    /// </summary>
    private string author;
    private string authorTitle;
    private string authorString;
    private string authorCompany;
    /// <summary>
    /// Null until AuthorAddress is first read or set; the getter fills it on demand.
    /// </summary>
    private Address authorAddress;

    private string client;
    private string clientTitle;
    private string clientString;
    private string clientCompany;
    /// <summary>
    /// Null until ClientAddress is first read or set, like authorAddress.
    /// </summary>
    private Address clientAddress;

    private string projectName;
    private string number;
    private string location;
    private string supervisorString;
    private string projectDesc;
    private string projectEngineer;
    private string projectPSS;
    private string projectDesigner;
    private string projectPKP;

    /// <summary>
    /// Backs SupervisorName; unlike supervisorString, no attribute ties it to a Project path.
    /// </summary>
    private  string supervisorName;

    public string theUnitSystem() {
      return modelUnitSystem;
    }

    /// <summary>
    /// Initializer.
    /// </summary>
    public SuperChemsProject(string name) : base(name, true) {

    }


    /// <summary> accessor to the class key </summary>
    public override string Key {
      // Class key; it matches the scdata prefix that the summaries put before each path and that
      // the address getters pass to Address.
      get { return "scdata"; }
    }

    /// <summary> scdata.Author.Name</summary>
    [ScAttribute("Author.Name", false, true)]
    public string Author {
      get { return author;}
      set { author = value; }
    }

    /// <summary> scdata.Author.Title</summary>
    [ScAttribute("Author.Title", false, true)]
    public string AuthorTitle {
      get { return authorTitle;}
      set { authorTitle = value; }
    }

    /// <summary> scdata.Author.String</summary>
    [ScAttribute("Author.String", false, true)]
    public string AuthorString {
      get { return authorString;}
      set { authorString = value; }
    }

    /// <summary> scdata.Author.Company</summary>
    [ScAttribute("Author.Company", false, true)]
    public string AuthorCompany {
      get { return authorCompany;}
      set { authorCompany = value; }
    }

    /// <summary> scdata.Author.Address</summary>
    public Address AuthorAddress {
      get {
        // Created once, on first read, for this project's Name with prefix scdata.i.Author. If the
        // setter stores null, the next read builds a new one.
        if (authorAddress == null)
          authorAddress = new Address( Name, "scdata.i.Author");
        return authorAddress;
      }
      set { authorAddress = value; }
    }

    /// <summary> scdata.Client.Name</summary>
    [ScAttribute("Client.Name", false, true)]
    public string Client {
      get { return client;}
      set { client = value; }
    }

    /// <summary> scdata.Client.Title</summary>
    [ScAttribute("Client.Title", false, true)]
    public string ClientTitle {
      get { return clientTitle;}
      set { clientTitle = value; }
    }

    /// <summary> scdata.Client.String</summary>
    [ScAttribute("Client.String", false, true)]
    public string ClientString {
      get { return clientString;}
      set { clientString = value; }
    }

    /// <summary> scdata.Client.Company</summary>
    [ScAttribute("Client.Company", false, true)]
    public string ClientCompany {
      get { return clientCompany;}
      set { clientCompany = value; }
    }

    /// <summary> scdata.Client.Address</summary>
    public Address ClientAddress {
      get {
        // Same on-demand pattern with prefix scdata.i.Client, so client and author addresses are
        // separate objects unless a setter assigns one instance to both.
        if (clientAddress == null)
          clientAddress = new Address( Name, "scdata.i.Client");
        return clientAddress;
      }
      set { clientAddress = value;}
    }

    /// <summary> scdata.Project.Name</summary>
    [ScAttribute("Project.Name", false, true)]
    public string ProjectName {
      get { return projectName;}
      set { projectName = value; }
    }

    /// <summary> scdata.Project.Number</summary>
    [ScAttribute("Project.Number", false, true)]
    public string Number {
      get { return number;}
      set { number = value; }
    }

    /// <summary> scdata.Project.Location</summary>
    [ScAttribute("Project.Location", false, true)]
    public string Location {
      get { return location;}
      set { location = value; }
    }

    /// <summary> scdata.Project.Supervisor</summary>
    [ScAttribute("Project.Supervisor", false, true)]
    public string SupervisorString {
      get { return supervisorString;}
      set { supervisorString = value; }
    }

    /// <summary> scdata.Project.Description</summary>
    [ScAttribute("Project.Description", false, true)]
    public string ProjectDesc {
      get { return projectDesc;}
      set { projectDesc = value; }
    }

    /// <summary> scdata.Project.Engineer</summary>
    [ScAttribute("Project.Engineer", false, true)]
    public string ProjectEngineer {
      get { return projectEngineer;}
      set { projectEngineer = value; }
    }

    /// <summary> scdata.Project.PSS</summary>
    [ScAttribute("Project.PSS", false, true)]
    public string ProjectPSS {
      get { return projectPSS;}
      set { projectPSS = value; }
    }

    /// <summary> scdata.Project.Designer</summary>
    [ScAttribute("Project.Designer", false, true)]
    public string ProjectDesigner {
      get { return projectDesigner;}
      set { projectDesigner = value; }
    }

    /// <summary> scdata.Project.PKP</summary>
    [ScAttribute("Project.PKP", false, true)]
    public string ProjectPKP {
      get { return projectPKP;}
      set { projectPKP = value; }
    }

    /// <summary> scdata.Project.SupervisorName</summary>
    public string SupervisorName {
      // Plain wrapper with no ScAttribute; the Project.Supervisor path is held by SupervisorString
      // instead.
      get { return supervisorName;}
      set { supervisorName = value;}
    }
  }

}
