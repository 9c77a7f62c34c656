using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;
using System.Linq;

namespace Brinofen
{
    ////////////////////////////////////////////////////////////////////////
    /// <summary> project manager </summary>
    ////////////////////////////////////////////////////////////////////////
	public sealed class ProjectManager
	{
		//	name of project manager

		public string Name
		{
			get { return this.m_strName; }
			set{this.m_strName = value;}
		}

		//	instance

		static ProjectManager static_Current;

		//	projects list

		private List<Project> m_lProjects;

		public List<Project> Projects
		{
			get { return this.m_lProjects; }
		}

		//	job number
		private string m_strJobNumber;

		public string JobNumber
		{
			get { return m_strJobNumber; }
			set{this.m_strJobNumber = value;}
		}

		//	client
		private string m_strClient;

		public string Client
		{
			get { return m_strClient; }
			set{this.m_strClient = value;}
		}

		//	engineer
		private string m_strEngineer;

		public string Engineer
		{
			get { return m_strEngineer; }
			set{this.m_strEngineer = value;}
		}

		//	project title when openning / selecting the projects
		public string Title
		{
			// For example, job number 1234 and name Hall give "1234 - Hall"; with no job number
			// the title is just the name.
			get	{return !string.IsNullOrEmpty(m_strJobNumber)? m_strJobNumber + " - " + m_strName : m_strName;}
		}

		//	estimated hour
		public int EstimatedHours
		{
			get
			{
				int nRet = 0;
				m_lProjects.ForEach(project =>
				{
					//	don't count mxtools
					if(project.ProjectType == EProjectType.EPT_MXFRAME)
						nRet += project.EstimatedHours;
				});
				return nRet;
			}
		}

		//	spend hour
		public int SpendHours
		{
			get
			{
				int nRet = 0;
				m_lProjects.ForEach(project =>
				{
					//	don't count mxtools
					if(project.ProjectType == EProjectType.EPT_MXFRAME)
						nRet += project.SpendHours;
				});
				return nRet;
			}
		}

		//	ec certification status
		public bool Checked
		{
			get
			{
				// Only mxframe projects are checked, so an empty list or a list of only mxtools
				// projects counts as checked.
				for(int i = 0; i < m_lProjects.Count; i++)
				{
					var p = m_lProjects[i];
					//	don't count mxtools
					if(p.ProjectType == EProjectType.EPT_MXFRAME)
						if(ECheckedValue.EC_OK != p.Checked)
							return false;
				}
				return true;
			}
		}

		//	calculated from all project's status
		public string StatusEx
		{
			get
			{
				//	try Status
				double dRet = 0;
				long nCount = 0;
				// Every project counts toward the average, mxtools included. A project with no
				// status (-1) and zero estimated hours adds 0 but still counts. For example,
				// status 0.5 plus 10 of 20 hours gives (0.5 + 0.5) / 2 = 50%. The result is capped
				// at 100.
				m_lProjects.ForEach(project =>
				{
					nCount++;

					if(-1 != project.Status)
						dRet += project.Status;
					else if(project.EstimatedHours.Equals(0) == false)
						dRet += ((double)project.SpendHours / (double)project.EstimatedHours);
				});
				return string.Format("{0:N0}%", (nCount > 0)? Math.Min(100, dRet / nCount * 100) : 0);
			}
		}

		//	max uc of all projects
		public string MaxUCEx
		{
			get
			{
				// -1 means no mxframe project has set a value yet, and it is shown as not
				// available.
				double dMaxUC = -1;
				m_lProjects.ForEach(project =>
				{
					//	don't count mxtools
					if(project.ProjectType == EProjectType.EPT_MXFRAME)
						if(project.MaxUC > dMaxUC)
							dMaxUC = project.MaxUC;
				}
				);
				if(-1 == dMaxUC)
					return Brinofen.Language.GetString("IDL_NA");
				return string.Format("{0:0.00}", dMaxUC);
			}
		}

		//	max uc type of all projects
		public ECCResult MaxUCType
		{
			get
			{
				ECCResult eRet = ECCResult.ECCR_NONE;
				m_lProjects.ForEach(project =>
				{
					//	don't count mxtools
					if(project.ProjectType == EProjectType.EPT_MXFRAME)
						if((int)project.MaxUCType > (int)eRet)
							eRet = project.MaxUCType;
				});
				return eRet;
			}
		}
		
		//	instance getter

		public static ProjectManager Current()
		{
			// The instance is created lazily on first use, with no locking.
			if(static_Current == null)
				static_Current = new ProjectManager();
			return static_Current;
		}

		//	validate project name
		//	you can modify the input, so you can strip out whitespaces etc
		//	strError is out for error information

		public static bool ValidateProjectName(ref string strNew, out string strError, Project project = null)
		{
			strError = "";
			if(null == strNew)
				return false;

			// A null name fails with an empty error text. Otherwise the name is trimmed in place,
			// and the caller gets the trimmed value back.
			strNew = strNew.TrimStart();
			strNew = strNew.TrimEnd();
			if(0 == strNew.Length)
				strError = Brinofen.Language.GetString("IDL_WARNING_PM_ENTERPROJECTNAME");
			else if(Current().Find(strNew, project) != null)
				strError = string.Format(Brinofen.Language.GetString("IDL_WARNING_PM_PROJECTALREADYEXISTS"), strNew);

			return (strError.Length == 0);
		}


		//	constructor must be private to ensure singleton

		private string m_strName;

		private ProjectManager()
		{
			m_lProjects = new List<Project>();
			m_strName = "Projects";
		}

		//	reset project manager

		public void Reset()
		{
			m_strName = "Projects";
			m_lProjects.Clear();
		}

		//	add new project to project manager

		public Project AddProject(string strName, int nType, string strData = "")
		{
			Project p;
			p = new Project(nType, strName, strData);
			m_lProjects.Add(p);

			return p;
		}

		//	add new project to project manager
		//	this will not really add this project into tools

		public Project AddProject(int nDocID, int nType)
		{
			Project p = new Project(nDocID, nType);
			m_lProjects.Add(p);
			return p;
		}

		//	remove one project

		public bool Remove(Project project)
		{
			return m_lProjects.Remove(project);
		}

		//	move the index position project
		//	we also change the document index in tools if it's needed

		public bool Move(int nIndex, int nNewIndex)
		{
			//	check the params are valid or not
			if((nIndex == nNewIndex) || (nIndex < 0) || (nNewIndex < 0) || (nIndex >= m_lProjects.Count) || (nNewIndex >= m_lProjects.Count))
				return false;

			//	move the project object
			m_lProjects.Insert(nNewIndex > nIndex ? nNewIndex + 1 : nNewIndex, m_lProjects[nIndex]);
			// Inserting first shifts indexes. Moving 1 to 3 in [A,B,C,D] inserts B at 4, giving
			// [A,B,C,D,B], then removes index 1, giving [A,C,D,B]. Moving 3 to 1 inserts D at 1,
			// then removes the old D, now at index 4.
			if(nNewIndex > nIndex)
				m_lProjects.RemoveAt(nIndex);
			else if(nNewIndex < nIndex)
				m_lProjects.RemoveAt(nIndex + 1);

			//	move the real document in tools
			List<int> docIds = new List<int>();
			for(int i = 0; i < m_lProjects.Count; i++)
			{
				Project p = m_lProjects[i];
				if(EProjectType.EPT_MXTOOLS == p.ProjectType)
					docIds.Add(p.DocID);
			}
			Tools.ReorderDocs(docIds);

			return true;
		}

		//	find one project by name, this know ignore param to ignore some projects
		//	otherwise it will find the first project named as strName

		public Project Find(string strName, Project ignore = null)
		{
			return m_lProjects.Find(x => x.ProjectType == EProjectType.EPT_MXFRAME && (x.Name == strName) && (x != ignore));
		}

		//	find one project by DocID and its type

		public Project Find(long nDocID, long nType)
		{
			string strData = nDocID.ToString();
			return m_lProjects.Find(x => (x.ProjectType == EProjectType.EPT_MXTOOLS && x.Type == nType && x.Data == strData));
		}

		//	load project manager from xml string

		public bool LoadXML(string xml)
		{
			// The list is cleared before parsing, so malformed xml throws with the manager already
			// empty. Reset leaves job number, client and engineer unchanged; they are replaced
			// only when the root element is pm.
			Reset();

			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(xml);
			XmlNodeList pm = doc.DocumentElement.SelectNodes($"/pm");
			if(pm.Count > 0)
			{
				XmlNode node = pm[0];
				m_strName = node.Attributes["name"]?.Value ?? "";
				m_strJobNumber = node.Attributes["jobnumber"]?.Value ?? "";
				m_strClient = node.Attributes["client"]?.Value ?? "";
				m_strEngineer = node.Attributes["engineer"]?.Value ?? "";
			}

			foreach(XmlNode p in doc.DocumentElement.SelectNodes($"/pm/p"))
			{
				Project project = null;
				// A missing pt becomes 0, which matches neither branch below, so that entry is
				// skipped.
				EProjectType projectType = (p.Attributes["pt"] != null)? (EProjectType)System.Convert.ToInt64(p.Attributes["pt"].Value) : 0;
				int nType = p.Attributes["type"] != null ? Convert.ToInt32(p.Attributes["type"].Value) : 11;
				string strName = p.Attributes["name"] != null ? p.Attributes["name"].Value : "";
				string strData = p["data"] != null ? p["data"].OuterXml : "";

				//	for steel and timber project
				if(EProjectType.EPT_MXFRAME == projectType)
				{
					//	when consultant is not installed
					if(Tools.DongleIsModule(ToolsDef.ModuleConsultant) == false)
					{
						//	and mxframe use new type of project
						if(nType == 11)
							//	force load it as MxFrame classic
							nType = 1;
					}
					// An mxframe entry with no name is dropped.
					if(strName.Length > 0)
						project = AddProject(strName, nType, strData);
					if(project != null && p["mxf"] != null)
					{
						//	get mxmldata from xml
						project.mxmlData = p["mxf"].OuterXml;
						//	get thumbnail from xml
						if(p["mxf"]["project"] != null)
							project.Preview = Utils.MakePreview(p["mxf"]["project"]["header"]);

						//	parse the max uc and its type
						project.UpdateMaxUC();
					}
				}
				//	for tools projects
				else if(EProjectType.EPT_MXTOOLS == projectType)
				{
					// The inner text must be an integer document id, or Convert throws.
					project = AddProject(System.Convert.ToInt32(p.InnerText), nType);
				}
				if (project != null)
				{
					project.Engineer = (p.Attributes["engineer"] != null) ? p.Attributes["engineer"].Value : "";
					project.EstimatedHours = (p.Attributes["eh"] != null)? (int)System.Convert.ToInt64(p.Attributes["eh"].Value) : 0;
					project.SpendHours = (p.Attributes["sh"] != null)? (int)System.Convert.ToInt64(p.Attributes["sh"].Value) : 0;
					// -1 marks "no status", and StatusEx then falls back to the hours ratio.
					project.Status = (p.Attributes["status"] != null)? Convert.ToDouble(p.Attributes["status"].Value) : -1;
					project.MainStruct = (p.Attributes["ms"] != null)? Convert.ToBoolean(p.Attributes["ms"].Value) : false;
					project.Checked = (p.Attributes["checked"] != null)? 
						(ECheckedValue)System.Convert.ToInt64(p.Attributes["checked"].Value) 
						: ECheckedValue.EC_NONE;
					project.MembersLink = p.Attributes["ml"]?.Value ?? "";
				}
			}

			// This drops mxtools entries whose documents are no longer open and adds any open
			// document the xml did not list.
			VerifyTools();

			return true;
		}

		//	save project manager into xml string

		public string SaveXML()
		{
			// 	make sure projects are sane before we output them as this may
			//	not be the time they are updated if they have been modified by
			//	another process. 

			VerifyTools();

			// An empty list saves as an empty string, not an empty pm element, so the name, job
			// number, client and engineer are not saved.
			if(m_lProjects.Count == 0)
				return "";

			string strData;
			string strRet = "";
			foreach(var p in m_lProjects)
			{
				// Data and mxmlData are written unescaped and must already be well-formed xml,
				// because LoadXML reads data back through p["data"]. Status and ms use
				// current-culture ToString, which Convert reads back with the same culture.
				strData = $"<p pt=\"{(int)p.ProjectType}\" type=\"{p.Type}\" name=\"{SecurityElement.Escape(p.Name)}\" engineer=\"{SecurityElement.Escape(p.Engineer)}\"" +
					$" eh=\"{p.EstimatedHours}\" sh=\"{p.SpendHours}\" status=\"{p.Status}\" checked=\"{(int)p.Checked}\"" +
					$" ms=\"{p.MainStruct}\" ml=\"{p.MembersLink}\">{p.Data}{p.mxmlData}</p>";

				strRet += strData;
			}
			return $"<pm name=\"{SecurityElement.Escape(m_strName)}\" jobnumber=\"{SecurityElement.Escape(m_strJobNumber)}\" client=\"{SecurityElement.Escape(m_strClient)}\" engineer=\"{SecurityElement.Escape(m_strEngineer)}\">{strRet}</pm>";
		}

		//	verify project list and projects in tools

		public void VerifyTools()
		{
			Dictionary<int, int> toolsDocs = Tools.GetDocsData();

			// Walking backwards keeps RemoveAt from shifting entries that have not been visited
			// yet.
			for(int i = m_lProjects.Count - 1; i >= 0; i--)
			{
				Project project = m_lProjects[i];
				if(EProjectType.EPT_MXTOOLS == project.ProjectType)
				{
					//	remove the mxtools type whose document was closed
					if(toolsDocs.TryGetValue(project.DocID, out var type) == false || type != project.Type)
						m_lProjects.RemoveAt(i);
				}
			}
			//	add new document into project
			foreach(var d in toolsDocs)
			{
				// A match needs Data to equal the decimal document id and Type to equal the
				// document type.
				Project project = Find(d.Key, d.Value);
				if(project == null)
					project = AddProject(d.Key, d.Value);
				//	update the document name
				project.Name = Tools.GetDocName(d.Key);
			}
		}
	}
}
