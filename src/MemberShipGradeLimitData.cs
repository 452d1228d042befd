/// <summary>
/// MembershipGradeData pairs a CharacterList value with a grade and an int buff;
/// MembershipGradeLimitData gives a grade a long limit and a name.
/// </summary>
public class MembershipGradeData
{
    public CharacterList who;
    public MembershipGrade grade;
    public int buffPoint;
}

public class MembershipGradeLimitData
{
    public MembershipGrade grade;
    public long limitPoint;
    public string gradeName;
}
