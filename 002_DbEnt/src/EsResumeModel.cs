/*
 * Builds a copy of a ResumeModel whose Id is text rather than an ObjectId: the constructor runs
 * the base constructor, then assigns each listed field from the source and converts the source Id
 * with ToString.
 */
namespace DbEnt
{
   public class EsResumeModel:ResumeBaseModel
    {
        public EsResumeModel(ResumeModel model):base()
        {
            // The source Id is an ObjectId, so this yields its hexadecimal text form; a null model
            // throws here, before any field has been assigned.
            this.Id = model.Id.ToString();
            this.AdditionalInfo = model.AdditionalInfo;
            this.Certificate = model.Certificate;
            this.CheckCode = model.CheckCode;
            this.CreateAt = model.CreateAt;
            this.CreateBy = model.CreateBy;
            this.Education = model.Education;
            this.Experience = model.Experience;
            this.ExtraInfo = model.ExtraInfo;
            this.Intention = model.Intention;
            this.Language = model.Language;
            this.Owners = model.Owners;
            this.PersonInfo = model.PersonInfo;
            this.Practice = model.Practice;
            this.ProfessionalSkill = model.ProfessionalSkill;
            this.Project = model.Project;
            this.ResumeName = model.ResumeName;
            this.Source = model.Source;
            this.SourceID = model.SourceID;
            this.Train = model.Train;
            this.TxtContent = model.TxtContent;
            this.UpdateAt = model.UpdateAt;
  
        }
       string _Id;
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
    }
}
