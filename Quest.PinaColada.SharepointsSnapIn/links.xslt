<?xml version="1.0" encoding="UTF-8"?>
<!-- The pages of the Servers, virtual server and site nodes (SharepointsSnapin builds the input):
     the top name, description and icon, then the tabs. Each tab button shows its tab through
     SwitchTab(n), which keeps the shown tab's id in the hidden input currentTab; the snap-in reads
     it back and restores the tab with SwitchTab. A tab's rows are the items of its content, one
     cell a param, after the icon. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8" />
  <xsl:param name="selectedTabId" select="(/root/tabs/buttons/button/@id | /root/tabs/tab/@id)[1]" />
  <xsl:template match="/root">
    <html>
      <head>
        <title><xsl:value-of select="top/name" /></title>
        <script type="text/javascript">
          function SwitchTab(n)
          {
            var divs = document.getElementsByTagName("div");
            for (var i = 0; i &lt; divs.length; i++)
              if (divs[i].className == "tab")
                divs[i].style.display = (divs[i].id == "tab" + n) ? "" : "none";
            document.getElementById("currentTab").value = n;
          }
        </script>
      </head>
      <body background="{top/background}">
        <img src="{top/icon}" alt="" />
        <h1><xsl:value-of select="top/name" /></h1>
        <p><xsl:value-of select="top/description" /></p>
        <input type="hidden" id="currentTab" value="{$selectedTabId}" />
        <div>
          <xsl:for-each select="tabs/buttons/button">
            <button id="btnTab{@id}" onclick="SwitchTab({@id})"><xsl:value-of select="." /></button>
          </xsl:for-each>
        </div>
        <xsl:for-each select="tabs/tab">
          <div class="tab" id="tab{@id}">
            <xsl:if test="string(@id) != string($selectedTabId)">
              <xsl:attribute name="style">display:none</xsl:attribute>
            </xsl:if>
            <table>
              <tr>
                <xsl:for-each select="content/columns/*">
                  <th><xsl:value-of select="." /></th>
                </xsl:for-each>
              </tr>
              <xsl:for-each select="content/*[not(self::columns)]">
                <tr>
                  <td><img src="{icon}" alt="" /></td>
                  <xsl:for-each select="param">
                    <td><xsl:value-of select="." /></td>
                  </xsl:for-each>
                </tr>
              </xsl:for-each>
            </table>
          </div>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
