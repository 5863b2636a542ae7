<?xml version="1.0" encoding="UTF-8"?>
<!-- The root node's page (RootSnapin.StaticNode_ShowEvent builds the input): the top name and
     description, then each task with its icon, name and description. A task that runs in the
     console is a button carrying spcommand (the link type), spvalue (the link text) and sptarget
     (the target snap-in); the web link is a plain link. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8" />
  <xsl:template match="/root">
    <html>
      <head>
        <title><xsl:value-of select="top/name" /></title>
      </head>
      <body>
        <h1><xsl:value-of select="top/name" /></h1>
        <p><xsl:value-of select="top/description" /></p>
        <table>
          <xsl:for-each select="snapins/task-item">
            <tr>
              <td><img src="{icon}" alt="" /></td>
              <td>
                <xsl:choose>
                  <xsl:when test="link/@type = 'link'">
                    <a href="{link}"><xsl:value-of select="name" /></a>
                  </xsl:when>
                  <xsl:otherwise>
                    <button spcommand="{link/@type}" spvalue="{link}" sptarget="{link/@target}"><xsl:value-of select="name" /></button>
                  </xsl:otherwise>
                </xsl:choose>
                <xsl:for-each select="description/part">
                  <p><xsl:value-of select="value" /></p>
                </xsl:for-each>
              </td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
